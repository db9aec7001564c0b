/*
 * Plays the configured clip through the audio controller; with no clip set it returns false, which
 * Use reports as nothing happening.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/ActionResponses/PlaySound")]
public class PlaySound : ActionResponse
{
    [SerializeField] private AudioClip _sound;

    public override bool DoResponse(GameController controller)
    {
        if (_sound != null)
        {
            controller.AudioController.PlaySound(_sound, 1f);
            return true;
        }
        return false;
    }
}
