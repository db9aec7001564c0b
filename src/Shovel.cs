/*
 * Interactable object type that adds nothing of its own and is created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/InteractableObject/Shovel")]
public class Shovel : InteractableObject
{

}
