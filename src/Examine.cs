/*
 * Handles examine. With a noun it logs the object's examine text and runs its responses; with no
 * noun it shows the current room's text again.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/InputActions/Examine")]
public class Examine : InputAction
{
    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        if (separatedInputWords.Length > 1)
        {
            string[] nouns = separatedInputWords.Slice(1, separatedInputWords.Length);
            // Uses the controller's lookup rather than the current room's object list that Dig and
            // Take search.
            InteractableObject obj = controller.GetInteractableObject(nouns);
            if (obj != null)
            {
                Interaction interaction = obj.GetInteractionByType(this.ActionType);
                if (interaction != null)
                {
                    controller.LogString(interaction.TextResponse);
                    interaction.DoInteractionResponses(controller);
                    // Raised only when the object has an examine interaction; the other branches
                    // just log.
                    if (_onActionDone != null)
                        _onActionDone(this, obj);
                }
                else
                {
                    controller.LogString("You can't examine " + obj.Name + ".");
                }
            }
            else
            {
                controller.LogString("There is no " + string.Join(" ", nouns) + ".");
            }
        }
        else
        {
            controller.DisplayRoomText();
        }
    }
}
