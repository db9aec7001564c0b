/*
 * Logs a panic line and then leaves through a random exit; in a room with no exits only the line
 * appears.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/InputActions/Run")]
public class Run : InputAction
{
    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        controller.LogString("This is too much, you decide to run aimlessly. Who knows where you'll end.");
        controller.RoomNavigation.TryChangeRoomRandom();
    }
}
