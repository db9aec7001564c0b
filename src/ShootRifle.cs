/*
 * Fires the player's current rifle. With rounds loaded it plays the gunshot and calls Shoot;
 * otherwise it plays the empty click.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/ActionResponses/ShootRifle")]
public class ShootRifle : ActionResponse
{
    [SerializeField] private AudioClip _emptyShotSound;
    [SerializeField] private AudioClip _gunshotSound;

    public override bool DoResponse(GameController controller)
    {
        if(controller.PlayerController.CurrentRifle != null)
        {
            if(controller.PlayerController.CurrentRifle.LoadedAmmunitions > 0)
            {
                controller.AudioController.PlaySound(_gunshotSound, 1f);
                controller.PlayerController.CurrentRifle.Shoot();
            }
            else
            {
                controller.AudioController.PlaySound(_emptyShotSound, 1f);
            }
            // Also true for an empty click, so Use reports that nothing happened only when no
            // rifle is held.
            return true;
        }
        return false;
    }
}
