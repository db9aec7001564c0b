/*
 * Lists the names of carried objects, one line each, after a heading line, or logs that the bag is
 * empty.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/InputActions/Inventory")]
public class Inventory : InputAction
{
    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        DisplayInventory(controller);
    }

    private void DisplayInventory(GameController controller)
    {
        if (controller.PlayerController.Inventory.Count > 0)
        {
            controller.LogString("You look in your bagpack, inside you have:");

            // Names appear in inventory list order.
            for (int i = 0; i < controller.PlayerController.Inventory.Count; i++)
            {
                controller.LogString(controller.PlayerController.Inventory[i].Name);
            }
        }
        else
        {
            controller.LogString("Your bagpack is empty.");
        }
        // Raised with a null object in both the full and the empty case.
        if (_onActionDone != null)
            _onActionDone(this, null);
    }
}
