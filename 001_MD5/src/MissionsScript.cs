/*
 * Fills the missions panel's scroll list each time the panel is enabled and empties it when the
 * panel is disabled. OnEnable only raises a flag. The next Update clears the mission alert, writes
 * the completion percentage into the title and starts a coroutine that adds one row per visible
 * mission, one row per frame.
 */
using UnityEngine;
using System.Collections;
using System;

public class MissionsScript : MonoBehaviour
{
    public GameObject _missionItemPrefab;

    public SpriteText _lbl_Title;

    /// <summary>
    /// Raised by OnEnable and cleared by the next Update, so the refill runs once per enabling.
    /// </summary>
    bool _fixScroll;

    UIScrollList _scroll;

    UIScrollList Scroll
    {
        get
        {
            if (_scroll == null)
                _scroll = transform.parent.FindChild("sl_Scroll").GetComponent<UIScrollList>();

            return _scroll;
        }
    }

    void Start()
    {
    }

    void OnEnable()
    {
        _fixScroll = true;
    }

    IEnumerator FillMissions()
    {        
        foreach (var mis in GameLogic.MissionManager)
        {
            if (mis.IsVisible)
            {
                var item = ((GameObject)Instantiate(_missionItemPrefab)).GetComponent<UIListItemContainer>();
                item.name = _missionItemPrefab.name;
                MissionItem missItem = item.transform.FindChild("Script").GetComponent<MissionItem>();
                missItem.Reset(mis);
                Scroll.AddItem(item.gameObject);
                yield return null;
            }
        }
    }

    void Update()
    {
        if (_fixScroll)
        {
            _fixScroll = false;

            GameLogic.PanelsScript.ShowMissionAlert(false);
            // The title format receives the floored percentage: 0.456 done gives 45.
            string textToShow = string.Format(Strings.Get(StringsKeys.Title_Missions), Mathf.Floor(GameLogic.MissionManager.PercentageDone * 100));

            if (_lbl_Title.Text != textToShow)
            {
                _lbl_Title.Text = textToShow;
            }

            Scroll.ScrollPosition += 0.01f;
            Scroll.ScrollPosition -= 0.01f;

            StartCoroutine(FillMissions());
        }
    }

    void OnDisable()
    {
        try
        {
            // Removing index 0 repeatedly empties the list; any exception here is logged and not
            // rethrown.
            while (Scroll.Count > 0)
            {
                Scroll.RemoveItem(0, true);
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }
}
