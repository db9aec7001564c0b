using UnityEngine;


/// <summary>
/// base class for reacting to an action
/// </summary>
public abstract class ActionResponse : ScriptableObject
{
    [SerializeField] private string _data;
    public string Data { get { return _data; } }

    /// <summary>
    /// Returns true when the response had an effect; callers use it to decide the feedback.
    /// </summary>
    public abstract bool DoResponse(GameController controller);
}
