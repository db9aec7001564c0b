/*
 * Lists command kinds. Count comes last, so its value equals the number of kinds before it.
 */
using UnityEngine;

public enum InputActionTypes
{
    Examine,
    Go,
    Inventory,
    Take,
    Use,
    Enter,
    Reload,
    Help,
    Escape,
    Dig,
    Run,
    Count
}
