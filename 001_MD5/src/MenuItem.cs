/*
 * Shows a menu button's lock and price state from the shared Constants.MenuItemConfig entry keyed
 * by _menuItemType. Each frame, Update refreshes the lock badge and price tag when those sprites
 * are assigned, and disables the UIButton while the item is locked. The item's unlock rule decides
 * whether it is locked, checking either the player's highest pet level or the selected pet's
 * current level.
 */
using UnityEngine;
using System;

public class MenuItem : MonoBehaviour, ILock, IPurchasable
{
    public MenuItemType _menuItemType;

    public PackedSprite _ps_Lock;
    public SpriteText _lbl_Lock;

    public PackedSprite _ps_Price;
    public SpriteText _lbl_Price;

    /// <summary>
    /// Objects shown only while unlocked; RefreshLock switches them to match IsLocked.
    /// </summary>
    public GameObject[] _hideIfLocked;

    void Update()
    {
        if (_ps_Lock != null)
        {
            RefreshLock();
        }

        if (_ps_Price != null)
        {
            RefreshPriceTag();
        }

        // do not allow clicking on it if it is locked
        UIButton myButton = GetComponent<UIButton>();
        // Writes only when the enabled state differs from the lock state.
        if (myButton!=null && myButton.controlIsEnabled != !IsLocked)
        {
            myButton.controlIsEnabled = !IsLocked;
        }
    }       

    public void RefreshLock()
    {
        foreach (GameObject gameObj in _hideIfLocked)
        {
            if (gameObj.activeInHierarchy && IsLocked)
            {
                gameObj.SetActive(false);
            }
            if (!gameObj.activeInHierarchy && !IsLocked)
            {
                gameObj.SetActive(true);
            }
        }

        if (!IsLocked)
        {
            // The badge is already hidden, so there is nothing more to update.
            if (!_ps_Lock.gameObject.activeInHierarchy) return;

            _ps_Lock.gameObject.SetActive(false);
        }
        else
        {
            if (!_ps_Lock.gameObject.activeInHierarchy)
            {
                _ps_Lock.gameObject.SetActive(true);
            }

            // While locked, the badge shows the level needed to unlock.
            var textToShow = ValueToUnlock.ToString();

            if (_lbl_Lock.Text != textToShow)
            {
                _lbl_Lock.Text = textToShow;
            }
        }
    }

    public bool IsLocked
    {
        get 
        {
            // An unlock type not handled below throws NotImplementedException.
            switch (Constants.MenuItemConfig[this._menuItemType].MenuItemValueToUnlockType)
            {
                case MenuItemValueToUnlockType.MaxPetLevel:
                    return GameLogic.Instance.MaxPetLevel < ValueToUnlock;

                case MenuItemValueToUnlockType.PetLevel:
                    bool hasPetSelected = GameLogic.Instance.SelectedPet != null;

                    // With no pet selected, a pet-level item stays locked.
                    if (!hasPetSelected) return true;

                    return GameLogic.Instance.SelectedPet.Level.CurrentLevel < ValueToUnlock;

                default:
                    throw new System.NotImplementedException();
            }            
        }
    }

    public int ValueToUnlock
    {
        get
        {
            // If the config lookup throws, the error is logged with the item type and 20 is used
            // as the unlock value.
            try
            {
                return Constants.MenuItemConfig[_menuItemType].ValueToUnlock;
            }
            catch (Exception ex)
            {
                Debug.LogError(this._menuItemType + ": " + ex.ToString());
                return 20;
            }
        }
    }    

    // --- IPurchasable implementation
    public void RefreshPriceTag()
    {
        // The tag is hidden while the item is locked and for free items, whose price is 0.
        if (IsLocked || Price == 0)
        {
            if (_ps_Price.gameObject.activeInHierarchy)
            {
                _ps_Price.gameObject.SetActive(false);                
            }
        }
        else
        {
            if (!_ps_Price.gameObject.activeInHierarchy)
            {
                _ps_Price.gameObject.SetActive(true);
            }

            var textToShow = Price.ToString();

            if (_lbl_Price.Text != textToShow)
            {
                _lbl_Price.Text = textToShow;
            }
        }
    }

    public float Price
    {
        get
        {
            return Constants.MenuItemConfig[_menuItemType].Price;
        }
    }
}
