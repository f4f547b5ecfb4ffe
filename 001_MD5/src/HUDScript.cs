/*
 * Drives the on-screen paw counter so it rolls toward GameLogic.Instance.Paws instead of jumping
 * to it. Start caches the label and its base character size. Update then steps a float display
 * value toward the real count each frame, enlarging the label while climbing and shrinking it
 * while falling, and restores the base size once the gap is one or less.
 */
using UnityEngine;
using System;

public class HUDScript : MonoBehaviour
{
    SpriteText _lbl_Paws;

    float _characterSize;
    /// <summary>
    /// -1 means no paw count has been read yet, so the first read copies the real value without
    /// animating.
    /// </summary>
    float _lastPaws = -1;
    private bool _isFirstTime = true;

	// Use this for initialization
	void Start ()
    {
        _lbl_Paws = GameObject.Find("Paws").transform.FindChild("ps_Support").FindChild("lbl").GetComponent<SpriteText>();
        _characterSize = _lbl_Paws.characterSize;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (_isFirstTime)
        {
            _isFirstTime = false;
            return;
        }

        int pawsValue = GameLogic.Instance.Paws;

        if (_lastPaws == -1)
        {
            _lastPaws = pawsValue;
        }
        else if (Mathf.Abs(_lastPaws - pawsValue)<=1)
        {
            if (_characterSize != _lbl_Paws.characterSize)
            {
                _lbl_Paws.SetCharacterSize(_characterSize);
            }

            _lastPaws = pawsValue;
        }
        else
        {
            int sign = Convert.ToInt32(Mathf.Sign(pawsValue - _lastPaws));

            // Speed grows with the gap. A gap of 100 gives factor 3, so 300 paws per second; a gap
            // of 5 hits the 0.3 floor, so 30 per second.
            float factor = Mathf.Max(0.3f, Mathf.Abs(pawsValue - _lastPaws) * 0.03f);
            _lastPaws += factor * sign * 100f * Time.deltaTime;

            float newFontSize = _characterSize * (1 + 0.05f * sign);

            if (newFontSize != _lbl_Paws.characterSize)
            {
                _lbl_Paws.SetCharacterSize(newFontSize);
            }
        }

        // The value is rounded to the nearest whole number for display, so the label never shows a
        // fractional in-between value.
        string stringValue = Convert.ToInt32(_lastPaws).ToString();
        
        if (_lbl_Paws.Text != stringValue)
        {
            _lbl_Paws.Text = stringValue;
        }
	}

    public void MorePawsEvent()
    {
        GameLogic.SoundManager.Button_FX.PlayFX();
        GameLogic.PopupPaws.Show();
    }
}
