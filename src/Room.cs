using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/Room")]
public class Room : ScriptableObject
{
    [SerializeField] private string _key;
    public string Key { get { return _key; } }

    [SerializeField] private string _name;
    public string Name { get { return _name; } }

    [TextArea]
    [SerializeField] private string _description;
    public string Description { get { return _description; } }

    [SerializeField] private Exit[] _exits;
    public Exit[] Exits { get { return _exits; } }

    [SerializeField] private InteractableObject[] _interactableObjects;

    /// <summary>
    /// NonSerialized keeps what play changes off the asset, which outlives a scene load; a restart
    /// drops it, so every new game starts again from the objects placed in the room.
    /// </summary>
    [System.NonSerialized] private List<InteractableObject> _runtimeObjects;
    public List<InteractableObject> InteractableObjects
    {
        get
        {
            if (_runtimeObjects == null)
            {
                _runtimeObjects = new List<InteractableObject>(_interactableObjects);
                Singleton<GameController>.Instance.OnGameRestart += OnGameRestart;
            }
            return _runtimeObjects;
        }
    }

    private void OnGameRestart()
    {
        _runtimeObjects = null;
    }

    public InteractableObject GetInteractableObject(string[] separatedNouns)
    {
        InteractableObject interactableObject = null;
        for (int i = 0; i < separatedNouns.Length; i++)
        {
            // Tries ever longer leading phrases and stops at the first match, as the inventory does.
            interactableObject = InteractableObjects.Find((item) => { return item.ContainsNoun(string.Join(" ", separatedNouns, 0, i + 1)); });
            if (interactableObject != null)
            {
                break;
            }
        }

        return interactableObject;
    }
}
