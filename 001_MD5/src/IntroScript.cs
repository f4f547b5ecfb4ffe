/*
 * Runs the title screen as a small state machine advanced in Update. With no saved game it clears
 * the save slot and loads GamePlay at once. With a save it counts down on the Continue label and
 * continues on its own when the time runs out. Continue and NewGame are button handlers that
 * switch to a half-second close; NewGame does so only after its confirmation popup is answered
 * yes.
 */
using UnityEngine;
using System;

public class IntroScript : MonoBehaviour
{
    GameObject _btn_NewGame;
    GameObject _btn_Continue;

    SpriteText _lbl_Continue;

    /// <summary>
    /// Seconds left in the current countdown; NewGame sets it to float.MaxValue to hold the
    /// countdown while its popup is open.
    /// </summary>
    float _wait;

    private enum States
    {
        Start,
        Wait,
        CloseAndGoContinue,
        GoContinue
    }

    private States MyState
    {
        get;
        set;
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        MyState = States.Start;

        _btn_NewGame = GameObject.Find("btn_NewGame").gameObject;
        _btn_Continue = GameObject.Find("btn_Continue").gameObject;
        _lbl_Continue = _btn_Continue.transform.FindChild("lbl").GetComponent<SpriteText>();

        // Applies the saved mute preference to the global listener volume before anything plays.
        ConfigSound();

        Debug.Log(Application.systemLanguage);

        GameManager.LogPageView("Intro");
    }

    private void ConfigSound()
    {
        // A stored 1 means muted; a missing key reads as 0, so sound starts on.
        bool isMute = PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString(), 0) == 1;

        if (!isMute)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
    }

    void Update()
    {
        switch(MyState)
        {
            case States.Start:
                {
                    // An empty string, which is also the default for a missing key, counts as no
                    // saved game.
                    bool hasGame = PlayerPrefs.GetString(PlayerPrefsKeys.SavedGame.ToString(), string.Empty) != string.Empty;

                    if (!hasGame)
                    {
                        Destroy(_btn_NewGame);
                        Destroy(_btn_Continue);

                        Reset();

                        MyState = States.GoContinue;
                    }
                    else
                    {
                        _wait = Constants.TimeToStart;
                        MyState = States.Wait;
                    }
                }
                break;

            case States.Wait:
                {
                    _wait -= Time.deltaTime;

                    // Only the float.MaxValue set by NewGame exceeds TimeToStart here, so the
                    // label stays plain while the popup is up. Otherwise Ceil shows whole seconds:
                    // 2.4 left shows "(3)". Subtracting a frame's delta from float.MaxValue leaves
                    // it unchanged at float precision, so the hold lasts until a popup answer
                    // resets it.
                    string stringToShow = _wait > Constants.TimeToStart ? Strings.Get(StringsKeys.Button_Continue) : string.Format("{0} ({1})", Strings.Get(StringsKeys.Button_Continue), Mathf.Ceil(_wait).ToString());

                    if (_lbl_Continue.Text != stringToShow)
                    {
                        _lbl_Continue.Text = stringToShow;
                    }

                    // Continues automatically only after the timer has run one second past zero.
                    if (_wait < -1)
                    {
                        Destroy(_btn_NewGame);
                        Destroy(_btn_Continue);

                        MyState = States.GoContinue;
                    }
                }
                break;

            case States.CloseAndGoContinue:
                {
                    _wait -= Time.deltaTime;

                    if (_wait < 0)
                    {
                        Destroy(_btn_NewGame);
                        Destroy(_btn_Continue);

                        MyState = States.GoContinue;
                    }
                }
                break;

            case States.GoContinue:
                {
                    Application.LoadLevel("GamePlay");
                }
                break;
        }       
    }

    void Reset()
    {
        PlayerPrefs.SetString(PlayerPrefsKeys.SavedGame.ToString(), string.Empty);
        PlayerPrefs.Save();
    }

    public void Continue()
    {
        GameLogic.SoundManager.Button_FX.PlayFX();

        MyState = States.CloseAndGoContinue;
        _wait = 0.5f;
    }

    public void NewGame()
    {
        GameLogic.SoundManager.Button_FX.PlayFX();

        _wait = float.MaxValue;

        Action onYes = () =>
        {
            PlayerPrefs.SetInt(PlayerPrefsKeys.IsNewGame.ToString(), 1);

            Reset();

            MyState = States.CloseAndGoContinue;
            _wait = 0.5f;
        };

        // Answering No leaves _wait at float.MaxValue, so the countdown stays held until the
        // player presses a button again.
        GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Title_NewGame), Strings.Get(StringsKeys.Desc_NewGame), StringsKeys.Button_No, () =>{}, StringsKeys.Button_Yes, onYes, () => { }));
    }
}
