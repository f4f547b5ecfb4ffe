/*
 * Handles the options panel: the sound and notification toggles, ranking, achievements, credits,
 * likes, more games, and closing back to the pets panel. Start caches the parent UIPanelManager
 * and registers this script as GameLogic.OptionsScript. Each enabling makes the next Update
 * re-apply the stored mute preference to the sound toggle and the listener volume. The toggle
 * buttons are found lazily under the sibling ps_Bg object on first use, and each settings change
 * is written to PlayerPrefs and saved at once.
 */
using UnityEngine;
using System;

public class OptionsScript : MonoBehaviour {
	
    UIPanelManager _panelManager;

    UIStateToggleBtn _soundButton;
    UIStateToggleBtn _notificationButton;

    public UIButton _btn_Achievements;

    UIStateToggleBtn SoundButton
    {
        get
        {
            if (_soundButton == null)
            {
                _soundButton = transform.parent.FindChild("ps_Bg").FindChild("stb_Mute").GetComponent<UIStateToggleBtn>();
            }

            return _soundButton;
        }
    }

    UIStateToggleBtn NotificationButton
    {
        get
        {
            if (_notificationButton == null)
            {
                _notificationButton = transform.parent.FindChild("ps_Bg").FindChild("stb_Notification").GetComponent<UIStateToggleBtn>();
            }

            return _notificationButton;
        }
    }

    /// <summary>
    /// Reads the manager cached in Start, so Start must have run first.
    /// </summary>
    public string SelectedPanel
    {
        get
        {
            return _panelManager.CurrentPanel.name;
        }
    }

    void Start()
    {
        _panelManager = transform.parent.parent.GetComponent<UIPanelManager>();

        GameLogic.OptionsScript = this;
    }

    /// <summary>
    /// Starts true and is raised again by OnEnable, so the next frame re-reads the sound state from
    /// prefs.
    /// </summary>
    bool _doRefresh = true;

    void OnEnable()
    {
        _doRefresh = true;
    }

    void Update()
    {
        if (_doRefresh)
        {
            this._doRefresh = false;
            ConfigSound();
        }
    }

    void ConfigSound()
    {
        bool isMute = PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString(), 0) == 1;

        if (!isMute)
        {
            // The toggle's "on" state means sound on, the inverse of the IsMute flag.
            SoundButton.SetToggleState("on");
            AudioListener.volume = 1;
        }
        else
        {
            SoundButton.SetToggleState("off");
            AudioListener.volume = 0;
        }
    }

    void MuteEvent()
    {
        GameLogic.SoundManager.Button_FX.PlayFX();

        // States other than "on" and "off" change no setting, but the button animation still
        // plays.
        if (SoundButton.StateName == "on")
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), 0);
            PlayerPrefs.Save();

            AudioListener.volume = 1;
        }
        else if (SoundButton.StateName == "off")
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), 1);
            PlayerPrefs.Save();

            AudioListener.volume = 0;
        }

        SoundButton.animation.Play();
    }

    void NotificationEvent()
    {
        GameLogic.SoundManager.Button_FX.PlayFX();

        // Turning notifications on is saved at once; turning them off asks for confirmation first.
        if (NotificationButton.StateName == "on")
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.IsNotificationOn.ToString(), 1);
            PlayerPrefs.Save();
        }
        else if (NotificationButton.StateName == "off")
        {
            Action onYes = () =>
                { 
                    PlayerPrefs.SetInt(PlayerPrefsKeys.IsNotificationOn.ToString(), 0);
                    PlayerPrefs.Save();
                };

            Action onNo = () => 
            { 
                // Declining flips the toggle back to "on" and leaves the stored preference
                // unchanged.
                NotificationButton.ToggleState();
            };

            GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Title_Notifications), Strings.Get(StringsKeys.Desc_Notifications), StringsKeys.Button_Yes, onYes, StringsKeys.Button_No, onNo, () => { }));
        }

        NotificationButton.animation.Play();
    }

    public void CloseEvent()
    {
        GameLogic.SoundManager.Button_FX.PlayFX();
        _panelManager.BringIn("p_Pets", UIPanelManager.MENU_DIRECTION.Forwards);
    }

    public void RankingEvent()
    {
        GameManager.LogPageView("Ranking");
        GameLogic.SoundManager.Button_FX.PlayFX();

        // If no name is set, it is taken from the signed-in Google Play Games player before the
        // user is asked.
        if (string.IsNullOrEmpty(GameLogic.Instance.Player.PlayerName) && PlayGameServices.isSignedIn())
        {
            GameLogic.Instance.Player.PlayerName = PlayGameServices.getLocalPlayerInfo().name;
        }

        if (string.IsNullOrEmpty(GameLogic.Instance.Player.PlayerName))
        {
            Action<string> onOk = (name) =>
            {
                GameLogic.Instance.Player.PlayerName = name;
                GameLogic.RankingScript.Show();
            };

            // Accepts names of two or more characters and rejects null or empty input.
            Func<string, bool> isValid = (name) =>
            {
                if (string.IsNullOrEmpty(name) || name.Length < 2)
                {
                    return false;
                }

                return true;
            };

            // The ranking opens only after a valid name is confirmed; the back button does nothing
            // further.
            GameLogic.PopupText.Show(Strings.Get(StringsKeys.Title_AskName), Strings.Get(StringsKeys.Button_Ok), onOk, Strings.Get(StringsKeys.Button_Back), () => { }, isValid, "joystick");
        }
        else
        {
            GameLogic.RankingScript.Show();          
        }       
    }

    void LikeEvent()
    {
        GameLogic.SoundManager.Button_FX.PlayFX();
        GameManager.ShowWebView(Constants.FacebookURL);
        GameManager.LogPageView("Like");
    }

    void CreditsEvent()
    {
        GameLogic.SoundManager.Button_FX.PlayFX();

        GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Title_Credits), "[[credits]]", StringsKeys.Button_Ok, () => { }, () => { }));
        GameManager.LogPageView("Credits");
    }

    void AchievementsEvent()
    {
        GameManager.LogPageView("Achievements");
        GameLogic.SoundManager.Button_FX.PlayFX();

        // When the player is not signed in, the tap starts sign-in instead of opening the
        // achievements screen.
        if (!PlayGameServices.isSignedIn())
        {
            GameLogic.Instance.StartPlayGameServices();
        }
        else
        {
            PlayGameServices.showAchievements();
        }
    }

    void MoreGamesEvent()
    {
        GameManager.LogPageView("MoreGames");
        GameLogic.SoundManager.Button_FX.PlayFX();

        Chartboost.showMoreApps();
    }
}
