/*
 * Moves the player to a set room behind a screen transition, but only when the command is given in
 * the room whose key matches the configured key. Anywhere else it does nothing and logs nothing.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/InputActions/Enter")]
public class Enter : InputAction
{
    [SerializeField] private string _initialRoomKey;
    [SerializeField] private Room _targetRoom;

    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        if (string.Equals(controller.RoomNavigation.CurrentRoom.Key, _initialRoomKey))
        {
            Singleton<GameController>.Instance.StartScreenTransition(2f, () =>
            {
                // Logged before the teleport, which then shows the new room's text and the logged
                // text.
                controller.LogString("As you enter the forest, everything seems to go out in a blur. Before you even realise, you find yourself lost in the woods, not recognizing the path you took. You should probably <color=#cb5655>go</color> look around.");
                controller.RoomNavigation.TeleportToRoom(_targetRoom);
            });
        }
    }
}
