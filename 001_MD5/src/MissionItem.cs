/*
 * Drives one row of the missions list for the mission bound by Reset. Update keeps the row's tap,
 * check mark, pulse animation, description and reward icon in step with the mission. Tapping a
 * finished, visible mission hands its reward to GameLogic as coins or XP, with WhenRemove as the
 * callback, and hides the mission. Each callback shrinks the panel in proportion to the reward
 * still left, and once none is left the row removes itself from its scroll list half a second
 * later.
 */
using UnityEngine;
using System;

public class MissionItem : MonoBehaviour
{
    public PackedSprite _ps_Reward;
    public PackedSprite _ps_Check;
    public SpriteText _lbl_Description;
    public SpriteText _lbl_Reward;
    public UIButton _btn_Panel;

    /// <summary>
    /// Reward units not yet collected; set from the reward on tap and reduced by WhenRemove.
    /// </summary>
    int _quantityToRemove;
    /// <summary>
    /// Countdown before the row leaves the list; it is positive only after the whole reward has
    /// been collected.
    /// </summary>
    float _timeToDestroy;

    IMission<MissionType, MissionEventType, RewardType> _mission;

    /// <summary>
    /// Set once a tap stops the pulse animation, so Update never restarts it for this row.
    /// </summary>
    bool _inPaw;
    /// <summary>
    /// Target panel scale, the fraction of the reward still left; it stays 0 until the first
    /// WhenRemove.
    /// </summary>
    float _prop;

    GameObject Me
    {
        get;
        set;
    }

    private string _rewardTypeText;

    private string RewardTypeText
    {
        get
        {
            if (_rewardTypeText == null)
            {
                // Cached lowercase reward type name, used as the reward sprite's animation name.
                _rewardTypeText = _mission.RewardType.ToString().ToLower();
            }

            return _rewardTypeText;
        }
    }

    void Start()
    {
        Me = gameObject;
    }

    void Update()
    {
        if (_mission == null) return;

        // update tap
        if (!_mission.IsDone && _btn_Panel.controlIsEnabled)
            _btn_Panel.controlIsEnabled = false;
        else if (_mission.IsDone && !_btn_Panel.controlIsEnabled)
            _btn_Panel.controlIsEnabled = true;

        // update check image
        if (!_mission.IsDone && _ps_Check.gameObject.activeInHierarchy)
            _ps_Check.gameObject.SetActive(false);
        else if (_mission.IsDone && !_ps_Check.gameObject.activeInHierarchy)
            _ps_Check.gameObject.SetActive(true);

        // update animation
        if (_mission.IsDone && !_btn_Panel.animation.isPlaying && !_inPaw)
        {
            _btn_Panel.animation.Play();
        }

        // update description
        var textToShow = _mission.DisplayName;

        if (_lbl_Description.Text != textToShow)
        {
            _lbl_Description.Text = textToShow;
        }

        // decrement
        if (_quantityToRemove > 0 || _timeToDestroy > 0)
        {
            float currentScale = _btn_Panel.transform.localScale.y;
            // Shrinks by 3 scale units per second but never below _prop.
            float nextScale = Mathf.Max(currentScale - 3*Time.deltaTime, _prop);

            _btn_Panel.transform.localScale = new Vector3(nextScale, nextScale, 1f);

            if (_timeToDestroy > 0)
            {
                _timeToDestroy -= Time.deltaTime;

                if (_timeToDestroy <= 0)
                {
                    // Removes this row's container from the UIScrollList three levels above this
                    // object.
                    transform.parent.parent.parent.GetComponent<UIScrollList>().RemoveItem(transform.parent.GetComponent<UIListItemContainer>(), true);  
                }
            }
        }

        if (_ps_Reward.GetCurAnim() == null || _ps_Reward.GetCurAnim().name != RewardTypeText)
        {
            _ps_Reward.PlayAnim(RewardTypeText);
        }
    }

    public void Reset(IMission<MissionType, MissionEventType, RewardType> mission)
    {
        _mission = mission;

        _lbl_Description.Text = mission.DisplayName;
        _lbl_Reward.Text = mission.Reward.ToString();
    }

    public void TapEvent()
    {
        if (_mission == null) return;


        if (_mission.IsDone && _mission.IsVisible)
        {
            if (_btn_Panel.animation.isPlaying)
            {
                _inPaw = true;
                _btn_Panel.animation.Stop();
                // The animation may stop mid-pulse, so the scale is set back to 1.
                _btn_Panel.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            _quantityToRemove = Convert.ToInt32(_mission.Reward);

            switch (_mission.RewardType)
            {
                case RewardType.Coin:
                    // traz o quadrinho de pawquantity
                    GameLogic.Instance.AddPawQuantityPosition(new PawQuantityPosition(_quantityToRemove, _ps_Reward.transform.position, this.WhenRemove));
                    break;
                case RewardType.XP:
                    GameLogic.Instance.AddXpQuantityPosition(new XpQuantityPosition(_quantityToRemove, _ps_Reward.transform.position, this.WhenRemove));
                    break;
            }

            _mission.Hide();
        }
    }

    void WhenRemove(int quantity)
    {
        // Me is set in Start, and Unity compares a destroyed GameObject equal to null, so
        // callbacks that arrive after the row is gone are ignored.
        if (Me != null)
        {
            _quantityToRemove -= quantity;

            // Multiplying by 1f keeps the ratio fractional: a reward of 10 with 4 left gives 0.4.
            _prop = _quantityToRemove * 1f / _mission.Reward;

            if (_quantityToRemove == 0)
            {
                _timeToDestroy = 0.5f;                                        
            }
        }
    }    
}
