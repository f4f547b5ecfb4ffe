/*
 * Builds a scrollable list of free-coin offers each time the object is enabled, and handles what
 * happens when each offer is tapped. OnEnable clears the list and raises a flag, and the next
 * Update instantiates copies of one prefab, adds them to the scroll and configures each
 * FreeCoinsItem with a label, a reward-text delegate, a done-check delegate and a tap action. The
 * share actions show an alert and subscribe a one-shot handler to the alert button event, and that
 * handler unsubscribes itself before acting. Entering a friend code uses a prompt with paired OK
 * and cancel handlers, then a server check, and grants coins only while IsSetFriendCode is still
 * false.
 */
using System;
using UnityEngine;

public class FreeCoinsScript : MonoBehaviour
{
    /// <summary>
    /// Each copy of this prefab must carry a FreeCoinsItem component, because Update calls
    /// GetComponent&lt;FreeCoinsItem&gt;() on it and uses the result directly.
    /// </summary>
    public GameObject _freeCoinsItemPrefab;
    public UIScrollList _scroll;
    /// <summary>
    /// Set by OnEnable and consumed by the next Update, so the list is rebuilt exactly once per
    /// enable, one frame after the clear.
    /// </summary>
    private bool _fixScroll = false;

    void Start()
    {
    }

    void FollowTwitter()
    {
        // The pref holds 1 once following and defaults to 0 when absent. A follower gets the web
        // view instead of a second Follow call.
        if (PlayerPrefs.GetInt(PlayerPrefsKeys.IsFollowingOnTwitter.ToString(), 0) == 1)
        {
            EtceteraAndroid.showWebView(Constants.TwitterURL);
        }
        else
        {
            GameManager.FrozenTwitter.Follow();
        }        
    }
    
    void CompleteTask()
    {
        TapjoyPlugin.ShowOffers();
    }

    void DownloadGame()
    {
        TapjoyPlugin.GetFullScreenAd();
    }

    void OnEnable()
    {
        _fixScroll = true;
        // Clearing here and rebuilding in Update gives each enable an empty list to fill, so
        // entries are not appended twice.
        _scroll.ClearList(true);
    }

    void Update()
    {
        if (_fixScroll)
        {
            _fixScroll = false;

            var go1 = (GameObject)Instantiate(_freeCoinsItemPrefab);
            // Unity appends "(Clone)" to instantiated names, and removing it gives each copy the
            // prefab's plain name.
            go1.name = go1.name.Replace("(Clone)", string.Empty);
            _scroll.AddItem(go1);
            // Reset receives the label, a function for the reward text, a function for the done
            // state and the tap action. For this entry the done check always returns false.
            go1.GetComponent<FreeCoinsItem>().Reset(Strings.Get(StringsKeys.Text_CompleteTask), () => "???", () => false, CompleteTask);

            var go2 = (GameObject)Instantiate(_freeCoinsItemPrefab);
            go2.name = go2.name.Replace("(Clone)", string.Empty);
            _scroll.AddItem(go2);
            // The done check reads the same Twitter-follow pref that FollowTwitter tests.
            go2.GetComponent<FreeCoinsItem>().Reset(Strings.Get(StringsKeys.Text_FollowTwitter), () => string.Format("+{0}", Constants.FollowPrize),
                        () => PlayerPrefs.GetInt(PlayerPrefsKeys.IsFollowingOnTwitter.ToString(), 0) == 1, FollowTwitter);
            
            var go3 = (GameObject)Instantiate(_freeCoinsItemPrefab);
            go3.name = go3.name.Replace("(Clone)", string.Empty);
            _scroll.AddItem(go3);
            go3.GetComponent<FreeCoinsItem>().Reset(Strings.Get(StringsKeys.Text_DownloadApp), () => "???", () => false, DownloadGame);

            // The three share entries are added only when MyCode is non-empty, because their
            // labels format that code in.
            if (!string.IsNullOrEmpty(GameLogic.Instance.Player.MyCode))
            {
                var go4 = (GameObject)Instantiate(_freeCoinsItemPrefab);
                go4.name = go4.name.Replace("(Clone)", string.Empty);
                _scroll.AddItem(go4);
                go4.GetComponent<FreeCoinsItem>().Reset(string.Format(Strings.Get(StringsKeys.Text_ShareCode), GameLogic.Instance.Player.MyCode) + "\n=> E-mail",
                    () => "???", () => false, ShareCodeEmail);
            }

            if (!string.IsNullOrEmpty(GameLogic.Instance.Player.MyCode))
            {
                var go5 = (GameObject)Instantiate(_freeCoinsItemPrefab);
                go5.name = go5.name.Replace("(Clone)", string.Empty);
                _scroll.AddItem(go5);
                go5.GetComponent<FreeCoinsItem>().Reset(string.Format(Strings.Get(StringsKeys.Text_ShareCode), GameLogic.Instance.Player.MyCode) + "\n=> Twitter",
                    () => string.Format("+{0}", Constants.MessageSentPrize),
                    () =>
                    {
                        // The pref holds a tick count that is parsed with Convert.ToInt64 and
                        // turned back into a DateTime. A missing or empty value counts as not
                        // done, and a value that is not an integer makes Convert.ToInt64 throw.
                        var date = PlayerPrefs.GetString(PlayerPrefsKeys.LastSentTwitter.ToString(), string.Empty);
                        if (string.IsNullOrEmpty(date))
                        {
                            return false;
                        }
                        // Done stays true for one hour after the stored time: a send 30 minutes
                        // ago gives 0:30 < 1:00, so true, and at 61 minutes it is false.
                        return (DateTime.Now - new DateTime(Convert.ToInt64(date))) < TimeSpan.FromHours(1);
                    },
                    ShareCodeTwitter);
            }

            if (!string.IsNullOrEmpty(GameLogic.Instance.Player.MyCode))
            {
                var go6 = (GameObject)Instantiate(_freeCoinsItemPrefab);
                go6.name = go6.name.Replace("(Clone)", string.Empty);
                _scroll.AddItem(go6);
                go6.GetComponent<FreeCoinsItem>().Reset(string.Format(Strings.Get(StringsKeys.Text_ShareCode), GameLogic.Instance.Player.MyCode) + "\n=> Facebook",
                    () => string.Format("+{0}", Constants.MessageSentPrize),
                    () =>
                    {
                        var date = PlayerPrefs.GetString(PlayerPrefsKeys.LastSentFacebook.ToString(), string.Empty);
                        if (string.IsNullOrEmpty(date))
                        {
                            return false;
                        }
                        return (DateTime.Now - new DateTime(Convert.ToInt64(date))) < TimeSpan.FromHours(1);
                    },
                    ShareCodeFacebook);
            }

            var go7 = (GameObject)Instantiate(_freeCoinsItemPrefab);
            go7.name = go7.name.Replace("(Clone)", string.Empty);
            _scroll.AddItem(go7);
            // The reward text becomes empty once IsSetFriendCode is true. Before that it reads "+"
            // plus ShareCodePrize, so a prize of 50 shows "+50".
            go7.GetComponent<FreeCoinsItem>().Reset(string.Format(Strings.Get(StringsKeys.Text_ChangeFriendCode), GameLogic.Instance.Player.FriendCode),
                () => (GameLogic.Instance.Player.IsSetFriendCode ? string.Empty: string.Format("+{0}", Constants.ShareCodePrize)),
                () => false, EnterCode);
        }
    }

    void ShowShareCodeAlert()
    {
        // The three share paths share this alert. Their handlers identify the pressed button by
        // comparing its text with the localized Ok string.
        string title = string.Format(Strings.Get(StringsKeys.Text_ShareCode), GameLogic.Instance.Player.MyCode);
        string desc = string.Format(Strings.Get(StringsKeys.Text_CodeDesc), Constants.ShareCodePrize);
        EtceteraAndroid.showAlert(title, desc, Strings.Get(StringsKeys.Button_Back), Strings.Get(StringsKeys.Button_Ok));
    }

    void ShareCodeEmail()
    {
        // The handler is subscribed before the alert opens so that the click is caught. The
        // handler removes itself on any button, including Back.
        EtceteraAndroidManager.alertButtonClickedEvent += ShareCodeEmailOkEvent;
        ShowShareCodeAlert();
    }

    void ShareCodeEmailOkEvent(string text)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= ShareCodeEmailOkEvent;
        if (text == Strings.Get(StringsKeys.Button_Ok))
        {
            var title = Strings.Get(StringsKeys.Title_MailEnterCode);
            var desc = string.Format(Strings.Get(StringsKeys.Text_MailEnterCode), GameLogic.Instance.Player.MyCode);
            // The body gets the URL after two HTML line breaks.
            desc += string.Format("<br><br>{0}", Constants.Url);
            EtceteraAndroid.showEmailComposer(string.Empty, title, desc, true);
        }
    }

    void ShareCodeTwitter()
    {
        EtceteraAndroidManager.alertButtonClickedEvent += ShareCodeTwitterOkEvent;
        ShowShareCodeAlert();
    }

    void ShareCodeTwitterOkEvent(string text)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= ShareCodeTwitterOkEvent;
        if (text == Strings.Get(StringsKeys.Button_Ok))
        {
            var desc = string.Format(Strings.Get(StringsKeys.Text_Social), GameLogic.Instance.Player.MyCode);
            // The URL is joined to the localized message with a single space.
            GameManager.FrozenTwitter.PostMessage(desc + " " + Constants.Url);
        }
    }

    void ShareCodeFacebook()
    {
        EtceteraAndroidManager.alertButtonClickedEvent += ShareCodeFacebookOkEvent;
        ShowShareCodeAlert();
    }

    void ShareCodeFacebookOkEvent(string text)
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= ShareCodeFacebookOkEvent;
        if (text == Strings.Get(StringsKeys.Button_Ok))
        {
            var title = Strings.Get(StringsKeys.Title_MailEnterCode);
            var message = string.Format(Strings.Get(StringsKeys.Text_Social), GameLogic.Instance.Player.MyCode);
            GameManager.FrozenFacebook.ShowFeedDialog(title, Constants.ImageUrl, Constants.Url, Strings.Get(StringsKeys.Call_PlayNowFree), message);
        }
    }

    void EnterCode()
    {
        string title = string.Format(Strings.Get(StringsKeys.Text_ChangeFriendCode), GameLogic.Instance.Player.FriendCode);
        string desc = string.Format(Strings.Get(StringsKeys.Text_DescChangeFriendCode), Constants.ShareCodePrize);
        // Both prompt events are subscribed, and each handler removes both, so whichever fires
        // first leaves no handler behind for the next prompt.
        EtceteraAndroidManager.promptFinishedWithTextEvent += EnterCodeOkEvent;
        EtceteraAndroidManager.promptCancelledEvent += EnterCodeCancelEvent;
        // The field is pre-filled with the current FriendCode, or with an empty string when that
        // is null.
        EtceteraAndroid.showAlertPrompt(title, desc, string.Empty, GameLogic.Instance.Player.FriendCode ?? string.Empty, Strings.Get(StringsKeys.Button_Ok), Strings.Get(StringsKeys.Button_Cancel));
    }

    void EnterCodeCancelEvent()
    {
        EtceteraAndroidManager.promptFinishedWithTextEvent -= EnterCodeOkEvent;        
        EtceteraAndroidManager.promptCancelledEvent -= EnterCodeCancelEvent;
    }
    
    void EnterCodeOkEvent(string text)
    {
        EtceteraAndroidManager.promptFinishedWithTextEvent -= EnterCodeOkEvent;
        EtceteraAndroidManager.promptCancelledEvent -= EnterCodeCancelEvent;

        // Input is uppercased and trimmed, so " ab12 " becomes "AB12". An unchanged code returns
        // with no server call and no alert.
        text = text.ToUpper().Trim();
        if (text == GameLogic.Instance.Player.FriendCode)
            return;

        // Codes of three characters or fewer are rejected locally. "AB1" shows the invalid-code
        // alert, and "AB12" goes to the server.
        if (text.Length > 3)
        {
            GameManager.QuaraLorServerValidateFriendCode(text, (ht) =>
            {
                // The code is valid only when the hashtable is non-null and "isValid" holds a bool
                // true. A missing key or a non-bool value falls through to the invalid alert.
                if (ht != null && ht["isValid"] is bool && (bool)ht["isValid"])
                {
                    // FriendCode is replaced on every valid change, but the toast, the coins and
                    // the sound come only on the first one.
                    GameLogic.Instance.Player.FriendCode = text;
                    if (!GameLogic.Instance.Player.IsSetFriendCode)
                    {
                        GameLogic.Instance.Player.IsSetFriendCode = true;
                        var coins = Constants.ShareCodePrize;
                        string message = string.Format("{0}!", string.Format(Strings.Get(StringsKeys.Text_ReceivedCoins), coins));
                        EtceteraAndroid.showToast(message, false);
                        GameLogic.Instance.Paws = GameLogic.Instance.Paws + coins;
                        // Stopping first makes the cash sound restart from its beginning.
                        GameLogic.SoundManager.Cash_FX.StopFX();
                        GameLogic.SoundManager.Cash_FX.PlayFX();
                    }
                }
                else
                {
                    EtceteraAndroid.showAlert(Strings.Get(StringsKeys.Title_InvalidCode),
                        string.Format(Strings.Get(StringsKeys.Text_DescChangeFriendCode), Constants.ShareCodePrize), Strings.Get(StringsKeys.Button_Ok));
                }
            });                    
        }
        else
        {
            EtceteraAndroid.showAlert( Strings.Get(StringsKeys.Title_InvalidCode),
                string.Format(Strings.Get(StringsKeys.Text_DescChangeFriendCode), Constants.ShareCodePrize), Strings.Get(StringsKeys.Button_Ok));
        }
    }
}
