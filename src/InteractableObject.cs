/*
 * Describes an item the player can name by any of its nouns. It carries the interactions that map
 * a command type to text and responses, plus a description that can be replaced while playing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/InteractableObject/BaseObject")]
public class InteractableObject : ScriptableObject
{
    [SerializeField] private string _name;
    public string Name { get { return _name; } }

    [SerializeField] private string[] _nouns;
    public string[] Nouns { get { return _nouns; } }
    

    [TextArea]
    [SerializeField]
    protected string _description;
    [SerializeField] private Interaction[] _interactions;
    public Interaction[] Interactions { get { return _interactions; } }


    [System.NonSerialized] string _runtimeDescription;
    public virtual string RuntimeDescription
    {
        // A null runtime value falls back to the asset's description, so assigning null restores
        // it.
        get { return _runtimeDescription == null ? _description : _runtimeDescription; }
        set { _runtimeDescription = value; }
    }

    public bool ContainsNoun(string noun)
    {
        for (int i = 0; i < _nouns.Length; i++)
        {
            // Exact, case-sensitive comparison: "Rifle" does not match "rifle".
            if (string.Equals(_nouns[i], noun))
            {
                return true;
            }
        }
        return false;
    }

    public Interaction GetInteractionByType(InputActionTypes actionType)
    {
        for (int i = 0; i < _interactions.Length; i++)
        {
            // The first interaction for a type wins; null means the object has none for that
            // command.
            if (_interactions[i].InputAction.ActionType == actionType)
            {
                return _interactions[i];
            }
        }
        return null;
    }
}
