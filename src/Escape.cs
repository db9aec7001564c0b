/*
 * Ends the game with the Fake victory type when the command is given in the configured room; in
 * any other room the command is silently ignored.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/InputActions/Escape")]
public class Escape : InputAction
{
    [SerializeField] private Room _escapeFromRoom;

    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        if(controller.RoomNavigation.CurrentRoom == _escapeFromRoom)
        {
            Singleton<GameController>.Instance.FinishGame(VictoryManager.VictoryType.Fake, 0.5f);
        }
    }
}
