/*
 * Draws the player's rifle panel: the rifle's name, one slot per round of magazine capacity
 * showing loaded or empty rounds, and a spare-round count. SetRifle builds the slots and
 * subscribes to the rifle's magazine event, which redraws them. Clear unsubscribes and hides
 * everything. The spare count follows the player controller's event, which Awake subscribes to
 * once, after the panel starts cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class HuntingRifleUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _rifleName;
    [SerializeField] private AmmunitionItem _ammunationItemTemplate;
    [SerializeField] private Transform _ammunitionContainer;
    [SerializeField] private GameObject _extraAmmoContainer;
    [SerializeField] private TextMeshProUGUI _extraAmmoCount;

    private List<AmmunitionItem> _ammunitions = new List<AmmunitionItem>();

    private HuntingRifle _rifle;

    private void Awake()
    {
        Clear();

        // The panel is cleared first, so the spare-count display stays hidden until the first
        // change arrives.
        Singleton<GameController>.Instance.PlayerController.OnAmmunitionCountChanged += OnExtraAmmoCountChanged;
    }

    public void SetRifle(HuntingRifle rifle)
    {
        // Unsubscribes the previous rifle, so its magazine changes no longer redraw this display,
        // and drops its slots, so only the new magazine is shown.
        if (_rifle != null)
        {
            _rifle.OnAmmunitionCountChanged -= OnAmmunitionCountChanged;
            _ammunitions.ForEach(item => Destroy(item.gameObject));
            _ammunitions.Clear();
        }

        _rifle = rifle;
        _rifle.OnAmmunitionCountChanged += OnAmmunitionCountChanged;

        _rifleName.gameObject.SetActive(true);
        _ammunitionContainer.gameObject.SetActive(true);

        _rifleName.text = rifle.Name;
        // With magazine 5 and 2 loaded, slots 0 and 1 are full and slots 2 to 4 are empty.
        for (int i = 0; i < rifle.MagazineSize; i++)
        {
            AmmunitionItem ammunitionItem = Instantiate(_ammunationItemTemplate, _ammunitionContainer);
            ammunitionItem.SetSprite(i < rifle.LoadedAmmunitions);
            _ammunitions.Add(ammunitionItem);
        }
    }


    private void OnAmmunitionCountChanged(int ammunitionInMagazine)
    {
        for (int i = 0; i < _ammunitions.Count; i++)
        {
            // A slot is full when its index is below the magazine count, so as rounds are used the
            // highest slots turn empty first.
            _ammunitions[i].SetSprite(i < ammunitionInMagazine);
        }
    }

    private void OnExtraAmmoCountChanged(int extraAmmoCount)
    {
        // The spare count is hidden at zero and otherwise shown as, for example, x3.
        _extraAmmoContainer.SetActive(extraAmmoCount > 0);
        _extraAmmoCount.text = "x" + extraAmmoCount;
    }

    public void Clear()
    {
        if (_rifle != null)
        {
            _rifle.OnAmmunitionCountChanged -= OnAmmunitionCountChanged;
        }
        _rifle = null;

        _rifleName.text = "";
        // Slots are destroyed through the container's children rather than the list, which also
        // catches children the list does not hold. Destroy is deferred to the end of the frame, so
        // the loop over the children is not disturbed.
        _ammunitions.Clear();
        foreach (Transform ammoTransform in _ammunitionContainer)
        {
            Destroy(ammoTransform.gameObject);
        }

        _rifleName.gameObject.SetActive(false);
        _ammunitionContainer.gameObject.SetActive(false);
        _extraAmmoContainer.SetActive(false);
    }
}
