/*
 * Shows one magazine slot by swapping its image between a loaded-round sprite and an empty-round
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmunitionItem : MonoBehaviour
{
    [SerializeField] private Image _ammunition;
    [SerializeField] private Sprite _fullAmmunition;
    [SerializeField] private Sprite _emptyAmmunition;

    public void SetSprite(bool isFull)
    {
        _ammunition.sprite = isFull ? _fullAmmunition : _emptyAmmunition;
    } 
}
