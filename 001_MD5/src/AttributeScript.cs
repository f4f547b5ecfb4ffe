/*
 * Drives the pet-attributes panel, a scroll list with one row per attribute, each holding a
 * progress bar and an icon. Start caches every row's bar and icon and subscribes NewLevel to one
 * "MaxLevel<n>" publisher key per attribute's required level. Every frame, Update copies the
 * selected pet's attribute values into the bars. An attribute whose required level is above the
 * highest pet level shows a full bar and a "locked" animation instead. After each enable, the next
 * Update refills the list over several frames, clears the attribute alert and shows one popup
 * naming attributes unlocked since the panel was last shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AttributeScript : MonoBehaviour
{
    /// <summary>
    /// Items added to the scroll list in array order by FillItems, one per frame, each time the
    /// panel is enabled.
    /// </summary>
    public UIListItemContainer[] _scrollItems;

    /// <summary>
    /// Backing field for Scroll, filled on first access.
    /// </summary>
    private UIScrollList _scroll;

    private UIProgressBar _cleaningBar;
    private UIProgressBar _funBar;
    private UIProgressBar _healthBar;
    private UIProgressBar _hungerBar;
    private UIProgressBar _obedienceBar;
    private UIProgressBar _peeBar;
    private UIProgressBar _pooBar;
    private UIProgressBar _sleepinessBar;
    private UIProgressBar _thirstBar;
    private UIProgressBar _vitalForceBar;

    private PackedSprite _cleaningIcon;
    private PackedSprite _funIcon;
    private PackedSprite _healthIcon;
    private PackedSprite _hungerIcon;
    private PackedSprite _obedienceIcon;
    private PackedSprite _peeIcon;
    private PackedSprite _pooIcon;
    private PackedSprite _sleepinessIcon;
    private PackedSprite _thirstIcon;
    private PackedSprite _vitalForceIcon;

    private SpriteText _title;

    /// <summary>
    /// Publisher keys NewLevel has already handled, so each "MaxLevel&lt;n&gt;" key adds its
    /// attribute names only once even if it is published again.
    /// </summary>
    private IList<string> _levels = new List<string>();

    /// <summary>
    /// Set by OnEnable and consumed by the next Update, so the refill and popup work runs once per
    /// enable.
    /// </summary>
    private bool _fixScroll;

    /// <summary>
    /// Names of newly unlocked attributes, one per line. Null means there is nothing to announce;
    /// Update shows the text in a popup and then resets it to null.
    /// </summary>
    private StringBuilder NewItems { get; set; }

    private IList<GameObject> ListItems { get; set; }

    /// <summary>
    /// Finds the sibling named sl_Scroll under this object's parent on first use and caches it.
    /// Start and Update both depend on that child existing.
    /// </summary>
    private UIScrollList Scroll
    {
        get
        {
            if (_scroll == null)
                _scroll = transform.parent.FindChild("sl_Scroll").GetComponent<UIScrollList>();

            return _scroll;
        }
    }

    private void Start()
    {
        ListItems = new List<GameObject>();

        // Rows are found under the scroll list's own transform by the path
        // li_<Attribute>/ps_Panel/pb_Bar or ps_Icon, so renaming any of these children breaks the
        // lookup chain for that row.
        var moverTransform = Scroll.transform;

        _cleaningBar = moverTransform.FindChild("li_Cleaning").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _funBar = moverTransform.FindChild("li_Fun").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _healthBar = moverTransform.FindChild("li_Health").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _hungerBar = moverTransform.FindChild("li_Hunger").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _obedienceBar = moverTransform.FindChild("li_Obedience").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _peeBar = moverTransform.FindChild("li_Pee").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _pooBar = moverTransform.FindChild("li_Poo").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _sleepinessBar = moverTransform.FindChild("li_Sleepiness").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _thirstBar = moverTransform.FindChild("li_Thirst").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();
        _vitalForceBar = moverTransform.FindChild("li_VitalForce").FindChild("ps_Panel").FindChild("pb_Bar").GetComponent<UIProgressBar>();

        _cleaningIcon = moverTransform.FindChild("li_Cleaning").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _funIcon = moverTransform.FindChild("li_Fun").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _healthIcon = moverTransform.FindChild("li_Health").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _hungerIcon = moverTransform.FindChild("li_Hunger").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _obedienceIcon = moverTransform.FindChild("li_Obedience").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _peeIcon = moverTransform.FindChild("li_Pee").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _pooIcon = moverTransform.FindChild("li_Poo").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _sleepinessIcon = moverTransform.FindChild("li_Sleepiness").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _thirstIcon = moverTransform.FindChild("li_Thirst").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();
        _vitalForceIcon = moverTransform.FindChild("li_VitalForce").FindChild("ps_Panel").FindChild("ps_Icon").GetComponent<PackedSprite>();

        _title = transform.parent.FindChild("ps_Title").FindChild("lbl").GetComponent<SpriteText>();

        // Attributes that share a required level attach to the same key; the _levels check in
        // NewLevel keeps a repeated key from listing names twice.
        foreach (var keyValuePair in Constants.AttributeRequiredLevel)
            GameLogic.Publishers.Attach(("MaxLevel" + keyValuePair.Value), NewLevel);
    }

    private void OnEnable()
    {
        // OnEnable can run before Start, so the work is deferred to Update, which runs only after
        // Start has cached the fields.
        _fixScroll = true;
    }

    private void Update()
    {
        if (_fixScroll)
        {
            _fixScroll = false;

            // The two steps cancel out, leaving the scroll position where it was while still
            // setting the property twice.
            Scroll.ScrollPosition += 0.01f;
            Scroll.ScrollPosition -= 0.01f;

            GameLogic.PanelsScript.ShowAttributeAlert(false);
            // FillItems is a coroutine, so the list keeps filling over the following frames while
            // this Update carries on.
            StartCoroutine(FillItems());

            // A popup is shown only if NewLevel recorded at least one level since the last enable.
            if (NewItems != null)
            {
                GameManager.PopupScript.EnqueueShow(new PopupItem(
                    Strings.Get(StringsKeys.Alert_NewAttributes),
                    NewItems.ToString(),
                    StringsKeys.Button_Ok,
                    () => { },
                    null
                ));

                NewItems = null;
            }
        }

        // With no selected pet, the bars and title keep whatever values they last had.
        var pet = GameLogic.Instance.SelectedPet;
        if (pet != null)
        {
            RefreshAttribute(pet, AttributeType.Cleaning, _cleaningBar, _cleaningIcon);
            RefreshAttribute(pet, AttributeType.Fun, _funBar, _funIcon);
            RefreshAttribute(pet, AttributeType.Health, _healthBar, _healthIcon);
            RefreshAttribute(pet, AttributeType.Hunger, _hungerBar, _hungerIcon);
            RefreshAttribute(pet, AttributeType.Obedience, _obedienceBar, _obedienceIcon);
            RefreshAttribute(pet, AttributeType.Pee, _peeBar, _peeIcon);
            RefreshAttribute(pet, AttributeType.Poo, _pooBar, _pooIcon);
            RefreshAttribute(pet, AttributeType.Sleepiness, _sleepinessBar, _sleepinessIcon);
            RefreshAttribute(pet, AttributeType.Thirst, _thirstBar, _thirstIcon);
            RefreshAttribute(pet, AttributeType.VitalForce, _vitalForceBar, _vitalForceIcon);

            // A null name falls back to "Pet", and the label is written only when the text
            // differs.
            var name = pet.Name ?? "Pet";

            if (_title.Text != name)
                _title.Text = name;
        }
    }

    /// <summary>
    /// Clears the list (passing false) and then adds one item per frame via yield return null, so N
    /// items take N frames to appear.
    /// </summary>
    private IEnumerator FillItems()
    {
        Scroll.ClearList(false);

        foreach (var go in _scrollItems)
        {
            Scroll.AddItem(go);
            yield return null;
        }
    }

    /// <summary>
    /// Locked means the attribute's required level is above GameLogic.Instance.MaxPetLevel. For
    /// example, required 5 with max level 3 is locked, while max level 5 unlocks it. A locked row
    /// disables the FrozenResizeButton on the icon's parent and forces the bar to 1. An unlocked
    /// row shows the pet's attribute value and returns the icon to its static frame.
    /// </summary>
    private void RefreshAttribute(Pet pet, AttributeType attributeType, UIProgressBar bar, PackedSprite icon)
    {
        var locked = Constants.AttributeRequiredLevel[attributeType] > GameLogic.Instance.MaxPetLevel;

        icon.transform.parent.GetComponent<FrozenResizeButton>().enabled = !locked;

        float value;
        if (locked)
        {
            value = 1;

            // Starts "locked" only when it is not already playing, so calling this every frame
            // does not restart the animation.
            if (!icon.IsAnimating() || icon.GetCurAnim().name != "locked")
                icon.PlayAnim("locked");
        }
        else
        {
            value = pet.AttributeManager[attributeType].Value;

            if (icon.GetCurAnim() != null)
                icon.RevertToStatic();
        }

        // Assigns only on change, so unchanged values are not written to the bar every frame.
        if (bar.Value != value)
            bar.Value = value;
    }

    /// <summary>
    /// Handles a "MaxLevel&lt;n&gt;" publication, where the key's numeric suffix is the level. For
    /// example, "MaxLevel4" gives 4, and every attribute whose required level equals 4 has its
    /// display text appended to NewItems. A suffix that is not an integer makes int.Parse throw.
    /// The alert raised here stays on until Update clears it the next time the panel is enabled.
    /// </summary>
    private void NewLevel(string key)
    {
        if (_levels.Contains(key))
            return;

        _levels.Add(key);
        var level = int.Parse(key.Replace("MaxLevel", string.Empty));

        if (NewItems == null)
            NewItems = new StringBuilder();

        foreach (var keyValuePair in Constants.AttributeRequiredLevel)
        {
            if (keyValuePair.Value == level)
                NewItems.AppendLine(Constants.AttributeTypeToText[keyValuePair.Key]);
        }

        GameLogic.PanelsScript.ShowAttributeAlert(true);
    }

    /// <summary>
    /// Shows the vital force title and description popup, and does nothing while that attribute is
    /// locked. Each other *Event method does the same for its own attribute.
    /// </summary>
    private void VitalForceEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.VitalForce] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_VitalForce),
            Strings.Get(StringsKeys.Desc_VitalForce),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    /// <summary>
    /// Same level check as RefreshAttribute, so the description of a locked row is never shown.
    /// </summary>
    private void HungerEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Hunger] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Hunger),
            Strings.Get(StringsKeys.Desc_Hunger),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    private void ThirstEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Thirst] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Thirst),
            Strings.Get(StringsKeys.Desc_Thirst),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    private void SleepinessEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Sleepiness] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Sleepiness),
            Strings.Get(StringsKeys.Desc_Sleepiness),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    private void FunEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Fun] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Fun),
            Strings.Get(StringsKeys.Desc_Fun),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    private void CleaningEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Cleaning] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Cleaning),
            Strings.Get(StringsKeys.Desc_Cleaning),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    private void ObedienceEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Obedience] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Obedience),
            Strings.Get(StringsKeys.Desc_Obedience),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    private void HealthEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Health] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Health),
            Strings.Get(StringsKeys.Desc_Health),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    private void PeeEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Pee] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Pee),
            Strings.Get(StringsKeys.Desc_Pee),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }

    /// <summary>
    /// Poo follows the same lock rule: no popup until MaxPetLevel reaches its required level.
    /// </summary>
    private void PooEvent()
    {
        if (Constants.AttributeRequiredLevel[AttributeType.Poo] > GameLogic.Instance.MaxPetLevel)
            return;

        GameManager.PopupScript.EnqueueShow(new PopupItem(
            Strings.Get(StringsKeys.Attribute_Poo),
            Strings.Get(StringsKeys.Desc_Poo),
            StringsKeys.Button_Ok,
            () => { },
            () => { }
        ));
    }
}
