/*
 * Shows message popups with a title, body text and up to three optional buttons, one at a time,
 * queuing later requests. EnqueueShow shows a PopupItem at once, or queues it while another popup
 * is visible or sliding. Show fills the labels, turns buttons on or off and makes the popup camera
 * the only UI camera. A button click hides the popup, restores the saved cameras and runs that
 * button's action. When the Closing slide ends, Update runs the item's closed action and then
 * shows the next queued item.
 */
using System.Collections.Generic ;
using UnityEngine ;

public class PopupScript : MonoBehaviour {

    public enum PopupState
    {
        Hide
      , Opening
      , Show
      , Closing
    }
    /// <summary>
    /// Further forward in z (-1000) than the other popups' cameras (-10). The popup shows at y 0
    /// and hides at y -480.
    /// </summary>
    private readonly Vector3 _showPosition = new Vector3(0 , 0 , -1000);
    private readonly Vector3 _hidePosition = new Vector3(0 , -480, -1000);
    private float            _yAcc = 7000;

    private SpriteText _titleLabel;
    private SpriteText _contentLabel;

    private SpriteText _leftLabel;
    private SpriteText _centerLabel;
    private SpriteText _rightLabel;

    private UIButton _leftButton;
    private UIButton _centerButton;
    private UIButton _rightButton;

    /// <summary>
    /// Callbacks copied from the current PopupItem. Each may be null, and the click and close code
    /// checks before calling them.
    /// </summary>
    private System.Action _rightAction;
    private System.Action _leftAction;
    private System.Action _centerAction;
    private System.Action _closedAction;

    private Transform  _camera ;
    private float      _ySpeed ;
    private PackedSprite _blackBackGround;

    public Credits _credits;

    private IList < EZCameraSettings > _tempCameras = new List < EZCameraSettings > ();

    public  PopupState State { get; private set; }

    /// <summary>
    /// Items waiting while a popup is not fully hidden, served first in, first out.
    /// </summary>
    private Queue<PopupItem> _queue = new Queue<PopupItem>();

    void Start()
    {
        // The popup root survives scene loads, so one instance serves popups from every scene.
        DontDestroyOnLoad(transform.parent.gameObject);
        _titleLabel     = transform.parent.FindChild("TitleLabel").GetComponent < SpriteText > ();
        _contentLabel   = transform.parent.FindChild("ContentLabel").GetComponent < SpriteText > ();
        _leftLabel      = transform.parent.FindChild("LeftButton").FindChild("lbl").GetComponent < SpriteText > ();
        _centerLabel    = transform.parent.FindChild("CenterButton").FindChild("lbl").GetComponent < SpriteText > ();
        _rightLabel     = transform.parent.FindChild("RightButton").FindChild("lbl").GetComponent < SpriteText > ();
        _leftButton     = transform.parent.FindChild("LeftButton").GetComponent < UIButton > ();
        _centerButton   = transform.parent.FindChild("CenterButton").GetComponent < UIButton > ();
        _rightButton    = transform.parent.FindChild("RightButton").GetComponent < UIButton > ();
        _camera         = transform.parent.FindChild("PopupCamera");
        _blackBackGround = transform.parent.FindChild("BlackBackground").GetComponent < PackedSprite > ();

        _blackBackGround.gameObject.SetActive(false);

        State = PopupState.Hide;
        _camera.localPosition = _hidePosition;
        State = PopupState.Hide;

        GameManager.PopupScript = this;

        transform.parent.gameObject.SetActive(false);
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;

        if(deltaTime == 0)
        {
            deltaTime = Time.fixedDeltaTime ;
        }

        switch(State)
        {
            case PopupState.Hide:

                break;

            case PopupState.Opening:
                Vector3 direction = ( _showPosition - _camera.localPosition).normalized;
                _ySpeed += _yAcc * deltaTime;
                float speed = _ySpeed * deltaTime;

                if( Vector3.Distance( _showPosition, _camera.localPosition ) > speed)
                {
                    _camera.localPosition += direction * speed;
                }
                else
                {
                    _camera.localPosition = _showPosition;
                    State = PopupState.Show;
                    _blackBackGround.gameObject.SetActive(true);
                }
                break;

            case PopupState.Show:

                break;

            case PopupState.Closing:
                Vector3 direction2 = ( _hidePosition - _camera.localPosition).normalized;
                _ySpeed += _yAcc * deltaTime;
                float speed2 = _ySpeed * deltaTime;

                if( Vector3.Distance( _hidePosition, _camera.localPosition ) > speed2)
                {
                    _camera.localPosition += direction2 * speed2;
                }
                else
                {
                    _camera.localPosition = _hidePosition;
                    State = PopupState.Hide;
                    transform.parent.gameObject.SetActive(false);
                    // The popup is deactivated and State is already Hide before the closed action
                    // runs. An EnqueueShow call from that action therefore shows its popup
                    // immediately instead of queuing it.
                    if(_closedAction != null)
                    {
                        _closedAction();
                    }

                    // One queued item is taken per close; the next one follows when that popup
                    // closes in turn.
                    if(_queue.Count > 0)
                    {
                        PopupItem item = _queue.Dequeue();
                        Show(item);
                    }

                }

                break;
        }
    }

    public void EnqueueShow(PopupItem popupItem)
    {
        // Only a fully hidden popup shows at once; while Opening, Show or Closing the item is
        // queued.
        if(State == PopupState.Hide)
        {
            Show(popupItem);
        }
        else
        {
            _queue.Enqueue(popupItem);
        }

    }

    private void Show( PopupItem popupItem)
    {
        // Stashes the current UI cameras in order so Hide can restore them.
        _tempCameras.Clear();
        while( GameManager.UIManager.uiCameras.Length > 0)
        {
            _tempCameras.Add( GameManager.UIManager.uiCameras[0] );
            GameManager.UIManager.RemoveCamera(0);
        }

        LayerMask mask = new LayerMask();
        mask.value = 1024;
        GameManager.UIManager.AddCamera( _camera.camera, mask, float.PositiveInfinity, 0 );
        
        transform.parent.gameObject.SetActive(true);
        _blackBackGround.gameObject.SetActive(false);

        _titleLabel.Text = popupItem.Title;

		_contentLabel.Text = popupItem.Content;
        // This exact content string is a marker: the body text is cleared and the Credits object
        // is shown instead.
        if(popupItem.Content == "[[credits]]")
        {
			_contentLabel.Text = string.Empty;
            _credits.gameObject.SetActive(true);
        }
        else
        {
            _credits.gameObject.SetActive(false);
        }

        // A null label hides that button; an empty string still shows it, with no text.
        if( popupItem.LeftLabel != null)
        {
            _leftLabel.Text = popupItem.LeftLabel;
            _leftAction = popupItem.LeftAction;
            _leftButton.gameObject.SetActive(true);
        }
        else
        {
            _leftButton.gameObject.SetActive(false);
        }

        if( popupItem.CenterLabel != null)
        {
            _centerLabel.Text = popupItem.CenterLabel;
            _centerAction = popupItem.CenterAction;
            _centerButton.gameObject.SetActive(true);
        }
        else
        {
            _centerButton.gameObject.SetActive(false);
        }

        if( popupItem.RightLabel != null)
        {
            _rightLabel.Text = popupItem.RightLabel;
            _rightAction = popupItem.RightAction;
            _rightButton.gameObject.SetActive(true);
        }
        else
        {
            _rightButton.gameObject.SetActive(false);
        }

        _closedAction = popupItem.ClosedAction;

        // Starts negative, so the camera first moves briefly away from its target before speeding
        // up toward it at 7000 per second.
        _ySpeed = -500f;
        State = PopupState.Opening;
    }

    public void Hide()
    {
        State = PopupState.Closing;
        // With 7000 per second of acceleration, starting at -700 keeps the camera moving up for
        // about 0.1 s before it falls.
        _ySpeed = -700f;

        while( GameManager.UIManager.uiCameras.Length > 0)
        {
            GameManager.UIManager.RemoveCamera(0);
        }

        for(int i=0; i < _tempCameras.Count ; i++)
        {
            GameManager.UIManager.AddCamera( _tempCameras[i].camera, _tempCameras[i].mask, _tempCameras[i].rayDepth, i );
        }

        _blackBackGround.gameObject.SetActive(false);
    }

    #region Events

        public void RightClick()
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            // Clicks are ignored during slides. Hide runs before the action, so the cameras are
            // already restored and State is Closing; a popup requested by the action is queued and
            // opens after this one closes.
            if( State == PopupState.Show)
            {
                Hide();
                if(_rightAction != null)
                {
                    _rightAction();
                }
            }
        }

        public void LeftClick()
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            if( State == PopupState.Show)
            {
                // Same order as RightClick: hide first, then run the left action.
                Hide();
                if(_leftAction != null)
                {
                    _leftAction();
                }
            }
        }

        public void CenterClick()
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            if( State == PopupState.Show)
            {
                // Same order as RightClick: hide first, then run the center action.
                Hide();
                if(_centerAction != null)
                {
                    _centerAction();
                }
            }
        }

    #endregion
}
