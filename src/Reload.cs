/*
 * Asks the player controller to reload the rifle and plays the reload clip only when that call
 * returns true.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/InputActions/Reload")]
public class Reload : InputAction
{
    [SerializeField] private AudioClip _reloadSound;
    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        ReloadRifle(controller);
    }

    private void ReloadRifle(GameController controller)
    {
        if(controller.PlayerController.ReloadRifle())
        {
            controller.AudioController.PlaySound(_reloadSound, 1f);
        }

        // Raised even when the reload did not happen.
        if (_onActionDone != null)
            _onActionDone(this, null);
    }
}
