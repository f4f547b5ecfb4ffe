/*
 * Runs a panel whose scroll list shows hygiene, health and vital-force items for the selected pet,
 * together with an elixir entry. Start caches the bars, icons and labels under the scroll, gathers
 * the tagged items into three lists ordered by world y from top to bottom, and subscribes NewLevel
 * to a "MaxLevel" plus ValueToUnlock topic for each item that has a MenuItem. NewLevel collects
 * the labels of newly unlocked items into NewItems and raises the gift alert. On the next enable,
 * Update refills the scroll through a coroutine, unlocked items before locked ones, shows the
 * collected labels in a popup and clears them. Update also refreshes the attribute bars and the
 * elixir label on every frame, and the public event methods check with PawTradeManager before
 * applying a bath or remedy.
 */
using SmoothMoves;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GiftScript : MonoBehaviour
{
    #region Fields
    private UIScrollList _scroll;
    private UIProgressBar _healthBar, _cleaningBar, _vitalForceBar;
    private PackedSprite _healthIcon, _cleaningIcon;
    private SpriteText _elixirText, _elixirPrice;
    private bool _fixScroll = false;
    /// <summary>
    /// Keys NewLevel has already handled, so a repeated notification for the same key does nothing.
    /// </summary>
    private IList<string> _levels = new List<string>();
    #endregion

    #region Properties
    /// <summary>
    /// Null when nothing new has unlocked. NewLevel creates it, and Update sets it back to null
    /// after the popup is queued.
    /// </summary>
    private StringBuilder NewItems { get; set; }
        
    /// <summary>
    /// Each list is filled once in Start and sorted by descending y.
    /// </summary>
    private IList<GameObject> HygieneItems { get; set; }
    private IList<GameObject> HealthItems { get; set; }
    private IList<GameObject> VitalForceItems { get; set; }

    private UIScrollList Scroll
    { 
        get
        {
            if (_scroll == null)
            {
                // The scroll is looked up lazily as the sibling named "sl_Scroll" and cached on
                // first access.
                _scroll = transform.parent.FindChild("sl_Scroll").GetComponent<UIScrollList>();
            }
            return _scroll;
        }
    }
    #endregion

    #region Unity Events
    void Start()
    {
        // If any of the child paths below is missing, FindChild returns null and the GetComponent
        // call throws a NullReferenceException.
        var scrollTransform = Scroll.transform;

        _cleaningBar = scrollTransform.FindChild("li_Cleaning/Adjust/ps_Panel/pb_Bar").GetComponent<UIProgressBar>();
        _healthBar = scrollTransform.FindChild("li_Health/Adjust/ps_Panel/pb_Bar").GetComponent<UIProgressBar>();
        _vitalForceBar = scrollTransform.FindChild("li_VitalForce/Adjust/ps_Panel/pb_Bar").GetComponent<UIProgressBar>();
        _elixirPrice = scrollTransform.FindChild("li_Elixir/btn/ps_Price/lbl").GetComponent<SpriteText>();
        _elixirText = scrollTransform.FindChild("li_Elixir/btn/lbl").GetComponent<SpriteText>();
        _cleaningIcon = scrollTransform.FindChild("li_Cleaning/Adjust/ps_Panel/ps_Icon").GetComponent<PackedSprite>();
        _healthIcon = scrollTransform.FindChild("li_Health/Adjust/ps_Panel/ps_Icon").GetComponent<PackedSprite>();
        
        // FindGameObjectsWithTag returns only active objects, so an item that is inactive when
        // Start runs never enters the list.
        var hygieneItemsArray = GameObject.FindGameObjectsWithTag("li_Hygiene");
        HygieneItems = new List<GameObject>();
        bool isInserted = false;
        foreach (GameObject item in hygieneItemsArray)
        {
            // The MenuItem sits on the first child. Items without one are listed but never
            // subscribed.
            if (item.transform.GetChild(0).GetComponent<MenuItem>() != null)
            {
                GameLogic.Publishers.Attach("MaxLevel" + item.transform.GetChild(0).GetComponent<MenuItem>().ValueToUnlock, NewLevel);
            }
            isInserted = false;
            // This is an insertion sort: each item goes before the first entry with a lower y.
            // Arriving y values 5, 9, 1 give [5], then [9,5], then [9,5,1], and an equal y lands
            // after the existing entry.
            for (int index = 0; index < this.HygieneItems.Count; index++)
            {
                if (item.transform.position.y > this.HygieneItems[index].transform.position.y)
                {
                    this.HygieneItems.Insert(index, item);
                    isInserted = true;
                    break;
                }
            }
            if (!isInserted)
            {
                this.HygieneItems.Add(item);
            }
        }
        
        var healthItemsArray = GameObject.FindGameObjectsWithTag("li_Health");
        HealthItems = new List<GameObject>();
        isInserted = false;
        foreach (GameObject item in healthItemsArray)
        {
            if (item.transform.GetChild(0).GetComponent<MenuItem>() != null)
            {
                GameLogic.Publishers.Attach("MaxLevel" + item.transform.GetChild(0).GetComponent<MenuItem>().ValueToUnlock, NewLevel);
            }
            isInserted = false;
            for (int index = 0; index < this.HealthItems.Count; index++)
            {
                if (item.transform.position.y > this.HealthItems[index].transform.position.y)
                {
                    this.HealthItems.Insert(index, item);
                    isInserted = true;
                    break;
                }
            }
            if (!isInserted)
            {
                this.HealthItems.Add(item);
            }
        }
        
        var vitalForceItemsArray = GameObject.FindGameObjectsWithTag("li_VitalForce");
        VitalForceItems = new List<GameObject>();
        isInserted = false;
        foreach (GameObject item in vitalForceItemsArray)
        {
            if (item.transform.GetChild(0).GetComponent<MenuItem>() != null)
            {
                GameLogic.Publishers.Attach("MaxLevel" + item.transform.GetChild(0).GetComponent<MenuItem>().ValueToUnlock, NewLevel);
            }
            isInserted = false;
            for (int index = 0; index < this.VitalForceItems.Count; index++)
            {
                if (item.transform.position.y > this.VitalForceItems[index].transform.position.y)
                {
                    this.VitalForceItems.Insert(index, item);
                    isInserted = true;
                    break;
                }
            }
            if (!isInserted)
            {
                this.VitalForceItems.Add(item);
            }
        }
    }

    void OnEnable()
    {
        _fixScroll = true;
    }

    void Update()
    {
        if (_fixScroll)
        {
            _fixScroll = false;
            // The position goes up and back by 0.01, so its net value is unchanged.
            Scroll.ScrollPosition += 0.01f;
            Scroll.ScrollPosition -= 0.01f;
            GameLogic.PanelsScript.ShowGiftAlert(false);
            // StartCoroutine runs FillItems up to its first yield at once, so the list is cleared
            // and its first item added before the next line runs. The rest arrive over later
            // frames.
            StartCoroutine(FillItems());

            Scroll.ScrollPosition += 0.01f;
            Scroll.ScrollPosition -= 0.01f;
            // The popup is queued only when NewLevel has collected entries, and clearing NewItems
            // makes it appear once.
            if (NewItems != null)
            {
                GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Alert_NewItems), NewItems.ToString(), StringsKeys.Button_Ok, () => { }, null));
                NewItems = null;
            }

            if (GameManager.IAPProducts != null)
            {                
                // The price text is set only after the product list has loaded.
                _elixirPrice.Text = GameManager.IAPProducts[Constants.IAP_Elixir.ToString()].price;                
            }
        }

        // This runs on every frame, not only after an enable.
        var pet = GameLogic.Instance.SelectedPet;
        if (pet != null)
        {
            RefreshAttribute(pet, AttributeType.Cleaning, _cleaningBar, _cleaningIcon);
            RefreshAttribute(pet, AttributeType.Health, _healthBar, _healthIcon);
            RefreshAttribute(pet, AttributeType.VitalForce, _vitalForceBar, null);
        }

        // When Elixir is above zero, the label shows the count in parentheses, such as "Elixir
        // (2)". The label is written only when the text changes.
        string elixir = Strings.Get(StringsKeys.Object_Elixir);
        if (GameLogic.Instance.Player.Elixir > 0)
        {
            elixir = string.Format("{0} ({1})", elixir, GameLogic.Instance.Player.Elixir);
        }
        if (_elixirText.Text != elixir)
        {
            _elixirText.Text = elixir;
        }
    }
    #endregion

    #region Private Methods
    private IEnumerator FillItems()
    {
        // The scroll is refilled with the same scene objects gathered in Start, not with new
        // copies.
        Scroll.ClearList(false);

		// Hygiene not locked items first
		foreach (GameObject go in this.HygieneItems) 
		{
			if (go.transform.GetChild(0).GetComponent<MenuItem>() == null || !go.transform.GetChild(0).GetComponent<MenuItem>().IsLocked)
			{
				Scroll.AddItem(go);
				// Yielding null adds one item per frame, so 12 qualifying items take 12 frames.
				yield return null;
			}
		}

		// Hygiene locked items later
		foreach (GameObject go in this.HygieneItems) 
		{
			if (go.transform.GetChild(0).GetComponent<MenuItem>() != null && go.transform.GetChild(0).GetComponent<MenuItem>().IsLocked)
			{
				Scroll.AddItem(go);
				yield return null;
			}
		}

		// Health not locked items first
		foreach (GameObject go in HealthItems) 
		{
			if (go.transform.GetChild(0).GetComponent<MenuItem>() == null || !go.transform.GetChild(0).GetComponent<MenuItem>().IsLocked)
			{
				Scroll.AddItem(go);
				yield return null;
			}
		}

		// Health locked items later
		foreach (GameObject go in HealthItems) 
		{
			if (go.transform.GetChild(0).GetComponent<MenuItem>() != null && go.transform.GetChild(0).GetComponent<MenuItem>().IsLocked)
			{
				Scroll.AddItem(go);
				yield return null;
			}
		}

		// VitalForce not locked items first
		foreach (GameObject go in VitalForceItems) 
		{
			if (go.transform.GetChild(0).GetComponent<MenuItem>() == null || !go.transform.GetChild(0).GetComponent<MenuItem>().IsLocked)
			{
				Scroll.AddItem(go);
				yield return null;
			}
		}

		// VitalForce locked items later
		foreach (GameObject go in VitalForceItems) 
		{
			if (go.transform.GetChild(0).GetComponent<MenuItem>() != null && go.transform.GetChild(0).GetComponent<MenuItem>().IsLocked)
			{
				Scroll.AddItem(go);
				yield return null;
			}
		}        
    }
    #endregion

    #region Events
    public void SoapEvent()
    {
        // CanBuy gates the action. When it fails, the error sound plays and the paws popup opens
        // instead, and the other five item events follow the same pattern.
        if (GameLogic.Instance.PawTradeManager.CanBuy(PawTradeType.GiveSoap))
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            GameLogic.Instance.SelectedPet.ReceiveBath(BathType.Soap);
        }
        else
        {
            GameLogic.SoundManager.Error_FX.PlayFX();
            GameLogic.PopupPaws.Show();
        }
    }

    public void ShampooEvent()
    {
        if (GameLogic.Instance.PawTradeManager.CanBuy(PawTradeType.GiveShampoo))
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            GameLogic.Instance.SelectedPet.ReceiveBath(BathType.Shampoo);
        }
        else
        {
            GameLogic.SoundManager.Error_FX.PlayFX();
            GameLogic.PopupPaws.Show();
        }
    }

    public void ShampooProEvent()
    {
        if (GameLogic.Instance.PawTradeManager.CanBuy(PawTradeType.GiveShampooPro))
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            GameLogic.Instance.SelectedPet.ReceiveBath(BathType.ShampooPro);
        }
        else
        {
            GameLogic.SoundManager.Error_FX.PlayFX();
            GameLogic.PopupPaws.Show();
        }
    }

    public void VitaminEvent()
    {
        if (GameLogic.Instance.PawTradeManager.CanBuy(PawTradeType.GiveVitamin))
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            GameLogic.Instance.SelectedPet.ReceiveRemedy(RemedyType.Vitamin);
        }
        else
        {
            GameLogic.SoundManager.Error_FX.PlayFX();
            GameLogic.PopupPaws.Show();
        }
    }

    public void PillEvent()
    {
        if (GameLogic.Instance.PawTradeManager.CanBuy(PawTradeType.GivePill))
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            GameLogic.Instance.SelectedPet.ReceiveRemedy(RemedyType.Pill);
        }
        else
        {
            GameLogic.SoundManager.Error_FX.PlayFX();
            GameLogic.PopupPaws.Show();
        }
    }

    public void AntibioticEvent()
    {
        if (GameLogic.Instance.PawTradeManager.CanBuy(PawTradeType.GiveAntibiotic))
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            GameLogic.Instance.SelectedPet.ReceiveRemedy(RemedyType.Antibiotic);
        }
        else
        {
            GameLogic.SoundManager.Error_FX.PlayFX();
            GameLogic.PopupPaws.Show();
        }
    }

    private void NewLevel(string key)
    {
        // Keys have the form "MaxLevel" plus a number. "MaxLevel5" parses to 5 and collects the
        // "lbl" text of every item whose ValueToUnlock is 5. A non-numeric remainder makes
        // int.Parse throw.
        if(_levels.Contains(key))
        {
            return;
        }

        _levels.Add(key);
        var value = int.Parse(key.Replace("MaxLevel", string.Empty));

        if (NewItems == null)
        {
            NewItems = new StringBuilder();
        }

        foreach (GameObject item in HygieneItems)
        {
            if (item.transform.GetChild(0).GetComponent<MenuItem>() != null && item.transform.GetChild(0).GetComponent<MenuItem>().ValueToUnlock == value)
            {
                NewItems.AppendLine(item.transform.GetChild(0).FindChild("lbl").GetComponent<SpriteText>().Text);
            }
        }

        foreach (GameObject item in HealthItems)
        {
            if (item.transform.GetChild(0).GetComponent<MenuItem>() != null && item.transform.GetChild(0).GetComponent<MenuItem>().ValueToUnlock == value)
            {
                NewItems.AppendLine(item.transform.GetChild(0).FindChild("lbl").GetComponent<SpriteText>().Text);
            }
        }

        foreach (GameObject item in VitalForceItems)
        {
            if (item.transform.GetChild(0).GetComponent<MenuItem>() != null && item.transform.GetChild(0).GetComponent<MenuItem>().ValueToUnlock == value)
            {
                NewItems.AppendLine(item.transform.GetChild(0).FindChild("lbl").GetComponent<SpriteText>().Text);
            }
        }

        // The alert stays raised until Update turns it off on the next enable.
        GameLogic.PanelsScript.ShowGiftAlert(true);
    }
    #endregion

    #region Private Methods
    private void RefreshAttribute(Pet pet, AttributeType attributeType, UIProgressBar bar, PackedSprite icon)
    {
        // The attribute is locked while its required level exceeds MaxPetLevel: a requirement of 3
        // with a maximum of 2 is locked.
        var isLocked = Constants.AttributeRequiredLevel[attributeType] > GameLogic.Instance.MaxPetLevel;
        var attributeValue = pet.AttributeManager[attributeType].Value;

        if (icon != null)
        {
            if (isLocked)
            {
                // With an icon and a lock, the bar is shown full and the "locked" animation starts
                // only if it is not already playing. VitalForce passes no icon, so its bar always
                // shows the real value.
                attributeValue = 1f;
                if (!icon.IsAnimating() || icon.GetCurAnim().name != "locked")
                {
                    icon.PlayAnim("locked");   
                }
            }
            else if (icon.GetCurAnim() != null)
            {
                // Once unlocked, any current animation is reverted to the static frame.
                icon.RevertToStatic();
            }
        }

        // The bar is written only when its value differs.
        if (bar.Value != attributeValue)
        {
            bar.Value = attributeValue;
        }
    }

    private void ElixirEvent()
    {
        var pet = GameLogic.Instance.SelectedPet;
        if (pet == null)
            return;

        // Setup description
        string desc = string.Format(Strings.Get(StringsKeys.Desc_Elixir).Replace("\\n", "\n"), pet.Name + " (" + Convert.ToInt32(pet.AttributeManager[AttributeType.VitalForce].Value * 100).ToString() + "%)");
        // The description shows VitalForce as a percentage: 0.42 becomes Convert.ToInt32(42) and
        // reads "42%". Confirming sets it to 1, plays a sound and spends one elixir.
        System.Action OkEvent = () =>
        {
            pet.AttributeManager[AttributeType.VitalForce].Value = 1f;
            GameLogic.SoundManager.Star_FX.PlayFX();
            GameLogic.Instance.Player.Elixir--;
        };

        // With elixir in stock, only the Yes button consumes one. With none, a purchase starts
        // instead and the pet is not refilled here.
        if (GameLogic.Instance.Player.Elixir > 0)
        {
            GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Object_Elixir), desc, StringsKeys.Button_No, () => { }, StringsKeys.Button_Yes, OkEvent, () => { }));
        }
        else
        {
            // A successful purchase adds 3 elixirs and sets the HasNoAds pref to 1. A failed
            // purchase changes nothing.
            Action<bool, string> a = (bool succeeded, string errorMessage) =>
            {
                if (succeeded)
                {
                    GameLogic.Instance.Player.Elixir = GameLogic.Instance.Player.Elixir + 3;

                    FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
                }
            };
            IAP.purchaseConsumableProduct(Constants.IAP_Elixir, a);
        }
    }
    #endregion
}
