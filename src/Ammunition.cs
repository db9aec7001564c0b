using UnityEngine;


[CreateAssetMenu(menuName = "TextAdventure/InteractableObject/Ammunition")]
/// <summary>
/// Container for taking Ammunition, to be used on rifle (reload)
/// </summary>
public class Ammunition : InteractableObject
{
    /// <summary>
    /// Rounds this pickup adds when loaded into the rifle.
    /// </summary>
    [SerializeField] private int _amount = 1;
    public int Amount { get { return _amount; } }
}
