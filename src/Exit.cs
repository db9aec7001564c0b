using UnityEngine;

[System.Serializable]
public class Exit
{
    /// <summary>
    /// The direction word typed after go, e.g. north.
    /// </summary>
    [SerializeField] private string _key;
    public string Key { get { return _key; } }

    [SerializeField] private Room _room;
    public Room Room { get { return _room; } }

    [TextArea]
    [SerializeField] private string _description;
    public string Description { get { return _description; } }
}
