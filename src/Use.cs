/*
 * Handles use for carried objects only. It finds the object in the inventory, logs its use text
 * when there is one and runs all its use responses. It then reports "Nothing happened" unless at
 * least one response returned true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/InputActions/Use")]
public class Use : InputAction
{
    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        UseItem(controller, separatedInputWords);
    }

    private void UseItem(GameController controller, string[] separatedInputWords)
    {
        // A bare "use" logs nothing at all.
        if (separatedInputWords.Length > 1)
        {
            string[] nouns = separatedInputWords.Slice(1, separatedInputWords.Length);
            InteractableObject obj = controller.PlayerController.GetObjectInInventory(nouns);
            if (obj != null)
            {
                Interaction interaction = obj.GetInteractionByType(this.ActionType);
                if(interaction!=null)
                {
                    if (!string.IsNullOrEmpty(interaction.TextResponse))
                    {
                        controller.LogString(interaction.TextResponse);
                    }

                    // ORs every result together: PlaySound with no clip (false) next to ShootRifle
                    // with a rifle held (true) counts as done. An empty response list stays false.
                    bool doneInteraction = false;
                    List<KeyValuePair < ActionResponse, bool>> responses = interaction.DoInteractionResponses(controller);
                    for ( int i = 0; i < responses.Count; i++)
                    {
                        doneInteraction |= responses[i].Value;
                    }
                    if(!doneInteraction)
                    {
                        controller.LogString("Nothing happened.");
                    }
                    else
                    {
                        // Raised only when some response did something.
                        if (_onActionDone != null)
                            _onActionDone(this, obj);
                    }

                }
                else
                {
                    controller.LogString("You can't use " + obj.Name + ".");
                }
            }
            else
            {
                controller.LogString("You don't have " + string.Join(" ", nouns) + " in your bagpack.");
            }
        }
    }
}
