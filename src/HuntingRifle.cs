using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/InteractableObject/HuntingRifle")]
/// <summary>
/// A hunting rifle that keep track of ammunitions, cannot be taken or used until found
/// </summary>
public class HuntingRifle : InteractableObject
{
    [SerializeField] private int _magazineSize = 5;
    public int MagazineSize { get { return _magazineSize;} }

    private System.Action<int> _onAmmunitionCountChanged;
    public event System.Action<int> OnAmmunitionCountChanged
    {
        add
        {
            _onAmmunitionCountChanged -= value;
            _onAmmunitionCountChanged += value;
        }
        remove { _onAmmunitionCountChanged -= value; }
    }

    /// <summary>
    /// -1 holds until Awake fills the magazine.
    /// </summary>
    private int _loadedAmmunitions = -1;
    public int LoadedAmmunitions
    {
        get { return _loadedAmmunitions; }
        set
        {
            // Clamped at zero, so shooting an empty rifle cannot go negative.
            if(value < 0) { value = 0; }
            _loadedAmmunitions = value;
            if (_onAmmunitionCountChanged != null)
                _onAmmunitionCountChanged(_loadedAmmunitions);
        }
    }

    private void Awake()
    {
        // Writes the field directly, so no count-changed event fires for the initial fill.
        _loadedAmmunitions = _magazineSize;
    }

    /// <summary>
    /// Remove a bullet (dupe of LoadedAmmunitions-- with trigger Monster.OnShot())
    /// </summary>
    public void Shoot()
    {
        // Listeners are told about the new count before the monster reacts.
        LoadedAmmunitions--;
        Monster monsterOnSight = Singleton<GameController>.Instance.BeastController.GetMonsterOnSight();
        if (monsterOnSight != null)
        {
            monsterOnSight.OnShot();
        }
    }
}
