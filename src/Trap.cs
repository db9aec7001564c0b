/*
 * Interactable object with three states whose description depends on the current state.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/InteractableObject/Trap")]
public class Trap : InteractableObject
{
    public enum Status
    {
        Unarmed,
        Armed,
        Active
    }

    public Status TrapStatus;

    [TextArea]
    [SerializeField] private string _armedDescription = "";

    public override string RuntimeDescription
    {
        get
        {
            // Active returns null, Armed returns the armed text, and Unarmed or any other value
            // returns the base description.
            switch (TrapStatus)
            {
                case Trap.Status.Active:
                    return null;
                case Status.Armed:
                    return _armedDescription;
                case Status.Unarmed:
                default:
                    return _description;
            }
        }
    }
}
