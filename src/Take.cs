/*
 * Handles take. Any object found in the current room by the typed nouns moves from the room into
 * the inventory, even one with no take interaction. Its take responses run inside TryTake, and the
 * take text is logged afterwards in RespondToInput.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/InputActions/Take")]
public class Take : InputAction
{
    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        // An object taken without a take interaction has no text to log, as TryTake has no
        // responses to run for it.
        InteractableObject obj = TryTake(controller, separatedInputWords);
        if(obj != null && obj.GetInteractionByType(ActionType) != null)
        {
            // Because this runs after TryTake, messages logged by the responses appear before the
            // take text.
            controller.LogString(obj.GetInteractionByType(ActionType).TextResponse);
        }
    }

    private InteractableObject TryTake(GameController controller, string[] separatedInputWords)
    {
        if (separatedInputWords.Length > 1)
        {
            string[] nouns = separatedInputWords.Slice(1, separatedInputWords.Length);
            InteractableObject obj = controller.RoomNavigation.CurrentRoom.GetInteractableObject(nouns);
            if (obj != null)
            {
                // The object enters the inventory before it leaves the room, so the responses run
                // below already see it as carried.
                controller.PlayerController.AddToInventory(obj);
                controller.RoomNavigation.CurrentRoom.InteractableObjects.Remove(obj);
                Interaction interaction = obj.GetInteractionByType(this.ActionType);

                if (interaction != null)
                {
                    interaction.DoInteractionResponses(controller);
                }
                if (_onActionDone != null)
                    _onActionDone(this, obj);
                return obj;
            }
            else
            {
                controller.LogString("There is no " + string.Join(" ", nouns) + " here to take.");
            }
        }
        else
        {
            controller.LogString("What do you want to take?");
        }
        // Null covers both the missing-noun case and the unknown-object case, each of which has
        // already been logged.
        return null;
    }
}
