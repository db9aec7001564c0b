/*
 * Holds the player's carried objects, current rifle and spare-round count, and keeps the rifle
 * panel in step with them. A picked-up rifle becomes the current rifle and is handed to the panel.
 * Picked-up ammunition is turned into spare rounds instead of being kept. Reloading moves spare
 * rounds into the current rifle's magazine, and every change to the spare count is announced
 * through OnAmmunitionCountChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private Transform _player;

    [SerializeField] private HuntingRifleUI _rifleUI;

    public Transform Player => _player;

    private List<InteractableObject> _inventory = new List<InteractableObject>();

    private int _extraAmmunitionCount;
    private int ExtraAmmunitionCount
    {
        get => _extraAmmunitionCount;
        set
        {
            // Every assignment, including Clear's reset to zero, raises the event with the new
            // value.
            _extraAmmunitionCount = value;
            _onAmmunitionCountChanged?.Invoke(_extraAmmunitionCount);
        }
    }

    private HuntingRifle _currentRifle;

    public HuntingRifle CurrentRifle => _currentRifle;

    private Action<int> _onAmmunitionCountChanged; 
    public event Action<int> OnAmmunitionCountChanged
    {
        add
        {
            // Removing first means a handler added twice is still called only once per change.
            _onAmmunitionCountChanged -= value;
            _onAmmunitionCountChanged += value;
        }
        remove
        {
            _onAmmunitionCountChanged -= value;
        }
    }

    public List<InteractableObject> Inventory => _inventory;

    public InteractableObject GetObjectInInventory(string[] separatedNouns)
    {
        InteractableObject interactableObject = null;
        // Tries ever longer runs of leading words and returns the first match. For old, rifle,
        // case it checks old, then old rifle, then old rifle case. It returns null when nothing
        // matches or the array is empty.
        for (int i = 0; i < separatedNouns.Length; i++)
        {
            interactableObject = GetObjectInInventory(string.Join(" ", separatedNouns, 0, i + 1));
            if (interactableObject != null)
            {
                break;
            }
        }

        return interactableObject;
    }

    public InteractableObject GetObjectInInventory(string noun)
    {
        return _inventory.Find((item) => { return item.ContainsNoun(noun); });
    }

    public void AddToInventory(InteractableObject objectToAdd)
    {
        // The inventory keeps a copy made with Instantiate, so changes to it, such as loaded
        // rounds, leave the passed object as it was.
        InteractableObject copy = Instantiate(objectToAdd);
        _inventory.Add(copy);

        if (copy is HuntingRifle)
        {
            // A later rifle replaces the current one on the panel, but the earlier copy stays in
            // the inventory.
            _currentRifle = copy as HuntingRifle;
            _rifleUI.SetRifle(_currentRifle);
        }
        else if (copy is Ammunition)
        {
            // Ammunition is not kept as an item; only its amount is added to the spare count.
            _inventory.Remove(copy);
            ExtraAmmunitionCount += (copy as Ammunition).Amount;
        }
    }

    public bool ReloadRifle()
    {
        if (_currentRifle != null)
        {
            // Loads the smaller of the spare rounds and the free magazine space. With 7 spare and
            // a magazine of 5 holding 2, it loads 3 and leaves 4 spare. It returns false when
            // there is no rifle, no spare round or no free space.
            int ammoToLoad = Mathf.Min(_extraAmmunitionCount,
                                      _currentRifle.MagazineSize - _currentRifle.LoadedAmmunitions);
            if (ammoToLoad > 0)
            {
                ExtraAmmunitionCount -= ammoToLoad;
                _currentRifle.LoadedAmmunitions += ammoToLoad;
                return true;
            }
        }

        return false;
    }

    public void Clear()
    {
        _currentRifle = null;
        _inventory.Clear();
        // The reset goes through the property, so listeners are told the spare count is now zero.
        ExtraAmmunitionCount = 0;

        _rifleUI.Clear();
    }
}
