/*
 * Moves through the exit named by the second word; further words are ignored and a bare "go" does
 * nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/InputActions/Go")]
public class Go : InputAction
{
    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        if (separatedInputWords.Length > 1)
        {
            controller.RoomNavigation.TryChangeRoom(separatedInputWords[1]);
            // Raised whether or not an exit matched.
            if (_onActionDone != null)
                _onActionDone(this, null);
        }
    }
}
