/*
 * Handles the dig command. It checks the inventory for any Shovel, then looks up the remaining
 * words among the current room's objects and runs that object's dig interaction responses. A
 * missing shovel, a missing noun and an unknown object each log their own message, checked in that
 * order.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/InputActions/Dig")]
public class Dig : InputAction
{
    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        // search for shovel object in inventory
        bool hasShovel = false;
        for (int i = 0; i < controller.PlayerController.Inventory.Count; i++)
        {
            if (controller.PlayerController.Inventory[i] is Shovel)
            {
                hasShovel = true;
                break;
            }
        }
        // Without a shovel the noun is never looked at, so "dig" alone still reports the missing
        // shovel.
        if(hasShovel)
        {
            if (separatedInputWords.Length > 1)
            {
                string[] nouns = separatedInputWords.Slice(1, separatedInputWords.Length);
                InteractableObject obj = controller.RoomNavigation.CurrentRoom.GetInteractableObject(nouns);
                if (obj != null)
                {
                    Interaction interaction = obj.GetInteractionByType(this.ActionType);
                    if (interaction != null)
                    {
                        interaction.DoInteractionResponses(controller);
                    }
                    // Raised even when the object has no dig interaction, so listeners hear of any
                    // dig on an object that is present.
                    if (_onActionDone != null)
                        _onActionDone(this, obj);
                }
                else
                {
                    controller.LogString("There is no " + string.Join(" ", nouns) + " here.");
                }
            }
            else
            {
                controller.LogString("What do you want to dig?");
            }
        }
        else
        {
            controller.LogString("You don't have a <color=#cb5655>shovel</color>.");
        }
    }
}
