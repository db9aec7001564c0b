/*
 * Base for command assets: a subclass reads the split input words and may report a completed
 * action through OnActionDone, passing the acting object or null.
 */
using System;
using UnityEngine;

public abstract class InputAction : ScriptableObject
{
    [SerializeField] private InputActionTypes _actionType = InputActionTypes.Count;
    public InputActionTypes ActionType { get { return _actionType; } }

    protected System.Action<InputAction, InteractableObject> _onActionDone;
    public event System.Action<InputAction, InteractableObject> OnActionDone
    {
        add
        {
            // Removing before adding keeps one handler from being registered twice.
            _onActionDone -= value;
            _onActionDone += value;
        }
        remove { _onActionDone -= value; }
    }

    public abstract void RespondToInput(GameController controller, string[] separatedInputWords);
}
