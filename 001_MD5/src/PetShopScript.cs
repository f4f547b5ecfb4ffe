/*
 * Builds the pet shop's scroll list, listing only the pet types the player does not own yet. Start
 * gathers the objects tagged li_PetShop once and sorts them from top to bottom by world height.
 * Each time the object is enabled, the next Update rebuilds the list from that order. Each entry
 * gets a store price label, which is hidden when the pet is already paid for or a free pet is
 * available. After the rebuild, the pet shop alert on the menu button is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetShopScript : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Cached scroll list, filled lazily by Scroll from the sibling named sl_Scroll.
    /// </summary>
    private UIScrollList _scroll;
    /// <summary>
    /// Set by OnEnable and consumed by the next Update, so the list is rebuilt once per activation
    /// rather than every frame.
    /// </summary>
    private Boolean _fixScroll;

    #endregion

    #region Properties

    /// <summary>
    /// Shop entries ordered by descending y position, built once in Start and reused by every
    /// rebuild.
    /// </summary>
    private IList<GameObject> ListItems { get; set; }

    private UIScrollList Scroll
    {
        get
        {
            // Looked up on first use only; later reads return the cached component.
            if (_scroll == null)
                _scroll = transform.parent.FindChild("sl_Scroll").GetComponent<UIScrollList>();

            return _scroll;
        }
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        // The objects come back in no guaranteed order, so they are insertion-sorted by height
        // below.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("li_PetShop");

        ListItems = new List<GameObject>();

        Boolean added = false;

        // reordonne la liste des items (en haut -> en bas)
        foreach (GameObject go in objs)
        {
            added = false;

            // Each object goes before the first entry that is lower than it; for heights 1, 3, 2
            // the list grows [1] → [3,1] → [3,2,1]. Equal heights keep their arrival order because
            // the comparison is strict.
            for (int i = 0; i < ListItems.Count; i++)
            {
                if (go.transform.position.y > ListItems[i].transform.position.y)
                {
                    ListItems.Insert(i, go);
                    added = true;
                    break;
                }

            }

            // Lower than every entry so far (or the list is empty), so it goes at the end.
            if (added == false)
                ListItems.Add(go);
        }
    }

    /// <summary>
    /// On first activation Unity calls OnEnable before Start, but Update only runs after Start, so
    /// ListItems exists when the rebuild happens.
    /// </summary>
    private void OnEnable()
    {
        _fixScroll = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (_fixScroll)
        {
            _fixScroll = false;

            // The position is moved forward and back by the same amount before the list is
            // cleared.
            Scroll.ScrollPosition += 0.01f;
            Scroll.ScrollPosition -= 0.01f;

            // The list is emptied and then refilled in ListItems order.
            Scroll.ClearList(false);

            foreach (var go in ListItems)
            {
                // Entries that match no case keep hasPrice false, so their price sprite is hidden
                // and they are not added to the scroll.
                Boolean hasPrice = false;
                String price = "?";

                switch (go.name)
                {
                    case "li_Fox":
                        if (!HavePet(PetType.Fox))
                        {
                            go.SetActive(true);
                            Scroll.AddItem(go);

                            // A price shows only when this pet was not bought and no free pet is
                            // left; for example, with FreePets at 1 the fox entry shows no price.
                            hasPrice = !(GameLogic.Instance.Player.Has_IAP_Fox ||
                                         GameLogic.Instance.Player.FreePets > 0);
                            var fox = "com.galdatro.petplayground.fox".ToString();
                            // Without a store catalogue or this product key, the label keeps "?".
                            if (GameManager.IAPProducts != null &&
                                GameManager.IAPProducts.ContainsKey(fox))
                                price = GameManager.IAPProducts[fox].price;
                        }
                        else
                            go.SetActive(false);

                        break;
                    case "li_Poodle":
                        // The li_Poodle entry is checked against PetType.Puldo.
                        if (!HavePet(PetType.Puldo))
                        {
                            go.SetActive(true);
                            Scroll.AddItem(go);

                            hasPrice = !(GameLogic.Instance.Player.Has_IAP_Poodle
                                         || GameLogic.Instance.Player.FreePets > 0);
                            var poodle = "com.galdatro.petplayground.poodle".ToString();
                            if (GameManager.IAPProducts != null &&
                                GameManager.IAPProducts.ContainsKey(poodle))
                                price = GameManager.IAPProducts[poodle].price;
                            }
                        else
                            go.SetActive(false);

                        break;
                    case "li_Pug":
                        if (!HavePet(PetType.Pug))
                        {
                            go.SetActive(true);
                            Scroll.AddItem(go);

                            hasPrice = !(GameLogic.Instance.Player.Has_IAP_Pug ||
                                         GameLogic.Instance.Player.FreePets > 0);
                            var pug = "com.galdatro.petplayground.pug".ToString();

                            if (GameManager.IAPProducts != null &&
                                GameManager.IAPProducts.ContainsKey(pug))
                                price = GameManager.IAPProducts[pug].price;
                        }
                        else
                            go.SetActive(false);

                        break;
                    case "li_York":
                        if (!HavePet(PetType.York))
                        {
                            go.SetActive(true);
                            Scroll.AddItem(go);

                            hasPrice = !(GameLogic.Instance.Player.Has_IAP_York ||
                                         GameLogic.Instance.Player.FreePets > 0);
                            var york = "com.galdatro.petplayground.york".ToString();

                            if (GameManager.IAPProducts != null &&
                                GameManager.IAPProducts.ContainsKey(york))
                                price = GameManager.IAPProducts[york].price;
                        }
                        else
                            go.SetActive(false);

                        break;
                }

                // The label is written only for priced entries; owned pets fall through with
                // hasPrice false.
                if (hasPrice)
                {
                    go.transform.FindChild("btn_Panel")
                        .FindChild("ps_Price")
                        .FindChild("lbl")
                        .GetComponent<SpriteText>()
                        .Text = price;
                }

                // Runs for every entry, so an entry that no longer needs a price has its price
                // sprite turned off.
                go.transform.FindChild("btn_Panel")
                    .FindChild("ps_Price")
                    .gameObject.SetActive(hasPrice);
            }

            // Opening the shop dismisses its alert icon.
            GameLogic.PanelsScript.ShowPetShopAlert(false);
        }
    }

    /// <summary>
    /// Linear scan of the player's pets; returns true at the first pet of the requested type.
    /// </summary>
    private Boolean HavePet(PetType petType)
    {
        foreach (Pet pet in GameLogic.Instance.Pets)
        {
            if (pet._petType == petType)
                return true;
        }

        return false;
    }
}
