/*
 * Plays a trick animation and then waits, checking every frame, for the player's feedback. The
 * Animation property supplies the animation, and derived tricks can override it. Feedback adjusts
 * Obedience and ends the action. Without feedback the action ends after 2 seconds if the feedback
 * panel is not shown, and after 10 seconds the pending feedback is cancelled.
 */
using UnityEngine;

public class SitAction : IAction
{
    #region Fields

    private float _timeOut = 10.0f;
    #endregion

    #region Constructors (1)

    public SitAction(Pet pet)
    {
        Pet = pet;
    }

    #endregion

    #region Delegates and Events (0)

    #endregion

    #region Methods (0)

    #endregion

    #region Properties (2)

    private Pet Pet { get; set; }

    /// <summary>The trick's animation; the other tricks that wait for feedback the same way play their own.</summary>
    protected virtual AnimationType Animation
    {
        get { return AnimationType.Sit; }
    }

    #endregion Properties

    #region IAction Members (4)

    public bool Update(bool forceQuit)
    {
        if (Pet.DoneFeedback != Feedback.None)
        {

            // Praise for the correct trick adds 0.02 and praise for a wrong one removes 0.02.
            // Scolding the correct trick removes 0.04, and scolding a wrong one adds 0.01.
            if (Pet.DoneFeedback == Feedback.Positive && Pet.DoneCorrectAction)
                Pet.AttributeManager[AttributeType.Obedience].Value += 0.02f;
            else if (Pet.DoneFeedback == Feedback.Positive && !Pet.DoneCorrectAction)
                Pet.AttributeManager[AttributeType.Obedience].Value -= 0.02f;
            else if (Pet.DoneFeedback == Feedback.Negative && Pet.DoneCorrectAction)
                Pet.AttributeManager[AttributeType.Obedience].Value -= 0.04f;
            else if (Pet.DoneFeedback == Feedback.Negative && !Pet.DoneCorrectAction)
                Pet.AttributeManager[AttributeType.Obedience].Value += 0.01f;

            return false;
        }

        // The timer is frame-time based. At 60 fps, each call takes about 0.017 seconds off the
        // 10-second budget.
        _timeOut -= Time.deltaTime;
        // Once 2 seconds have passed, the action ends unless the current left panel is named
        // "p_Feedback".
        if (_timeOut < 8.0f && GameLogic.Instance.LeftPanel.CurrentPanel.name != "p_Feedback")
            return false;
        if (_timeOut <= 0.0)
        {
            // Only reached when the feedback panel stayed up for the whole 10 seconds with no
            // answer.
            GameLogic.Instance.CancelFeedback();
            return false;
        }
        return true;
    }

    public UpdateType UpdateType
    {
        get { return UpdateType.EveryUpdate; }
    }

    public void Start()
    {
        Pet.PlayAnim(Animation);
    }

    public bool IsEOAction
    {
        get { return false; }
    }

    #endregion
}
