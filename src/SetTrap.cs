/*
 * Moves the first Trap found in the inventory into the current room, arms it and, if a monster is
 * in sight, traps that monster at once. Returns false when no trap is carried.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/ActionResponses/SetTrap")]
public class SetTrap : ActionResponse
{
    public override bool DoResponse(GameController controller)
    {
        Trap trap = null;
        for (int i = 0; i < controller.PlayerController.Inventory.Count; i++)
        {
            if (controller.PlayerController.Inventory[i] is Trap)
            {
                trap = controller.PlayerController.Inventory[i] as Trap;
                controller.PlayerController.Inventory.RemoveAt(i);
                // Stopping right after RemoveAt keeps the loop from going on over the shifted
                // list.
                break;
            }
        }

        if(trap != null)
        {
            controller.RoomNavigation.CurrentRoom.InteractableObjects.Add(trap);
            trap.TrapStatus = Trap.Status.Armed;
            Monster monsterOnSight = controller.BeastController.GetMonsterOnSight();
            if(monsterOnSight != null)
            {
                monsterOnSight.TrapMonster(trap, 0f);
            }
            return true;
        }
        return false;
    }
}
