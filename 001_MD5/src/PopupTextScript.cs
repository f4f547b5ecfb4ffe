/*
 * Shows a text-entry popup with a title, an icon and two buttons, and reports the typed text
 * through callbacks. Show makes the popup camera the only UI camera, sets the texts and callbacks,
 * and arms a five-frame delay before Opening. Update counts that delay down and drives the slide
 * in and out. OkEvent passes the field's text to the validation function; only when it returns
 * true does the popup hide and hand the text to the positive action. BackEvent hides and calls the
 * negative action.
 */
using System.Collections.Generic ;
using UnityEngine ;

public class PopupTextScript : MonoBehaviour 
{
    public enum PopupState
    {
        Hide
        , Opening
        , Show
        , Closing
    }

    private readonly Vector3 _showPosition = new Vector3(0 , 0 , -10);
    private readonly Vector3 _hidePosition = new Vector3(0 , -480, -10);
    private float            _yAcc = 7000;

    /// <summary>
    /// Assigned in the inspector, unlike the other popups, which look their camera up by name.
    /// Start needs it to be set.
    /// </summary>
    public Transform  _camera ;
    private float      _ySpeed ;
    private PackedSprite _blackBackGround;

    public UITextField _fieldText;
    public SpriteText _titleText;
    public SpriteText _positiveText;
    public SpriteText _negativeText;
    public PackedSprite _icon;

    private System.Action<string> _positiveAction;
    private System.Action _negativeAction;
    /// <summary>
    /// Decides whether OkEvent accepts the typed text. It is called without a null check, so Show
    /// must receive a function.
    /// </summary>
    private System.Func<string , bool> _validationFunction;

    private IList < EZCameraSettings > _tempCameras = new List < EZCameraSettings > ();
    /// <summary>
    /// Number of Updates left before Opening begins. Show sets it to 5 and Update counts it down to
    /// 0.
    /// </summary>
    private int _setOpeningNextUpdate;

    public  PopupState State { get; private set; }

    void Start()
    {
        _blackBackGround = transform.parent.FindChild("BlackBackground").GetComponent < PackedSprite > ();

        _blackBackGround.gameObject.SetActive(false);

        State = PopupState.Hide;
        _camera.localPosition = _hidePosition;
        State = PopupState.Hide;

        GameLogic.PopupText = this;

        transform.parent.gameObject.SetActive(false);
    }

    void Update()
    {
        // The countdown runs before the state switch, so on the fifth Update after Show the
        // Opening slide starts in that same frame.
        if(_setOpeningNextUpdate > 0)
        {
            _setOpeningNextUpdate--;

            if( _setOpeningNextUpdate == 0)
            {
                State = PopupState.Opening;
            }
        }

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
                // Speed starts at -500 from Show or -700 from Hide and grows by 7000 per second,
                // so the camera moves away briefly before heading for its target.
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
                }

                break;
        }
    }

    public void Show( string title, string positive, System.Action<string> positiveAction, string negative, System.Action negativeAction, System.Func<string , bool> validationFunction, string icon)
    {
        _tempCameras.Clear();
        while( GameManager.UIManager.uiCameras.Length > 0)
        {
            _tempCameras.Add( GameManager.UIManager.uiCameras[0] );
            GameManager.UIManager.RemoveCamera(0);
        }

        LayerMask mask = new LayerMask();
        // Registered alone at index 0 with unlimited ray depth, so input reaches only this popup
        // until Hide restores the stash.
        mask.value = 4096;
        GameManager.UIManager.AddCamera( _camera.camera, mask, float.PositiveInfinity, 0 );

        transform.parent.gameObject.SetActive(true);
        _blackBackGround.gameObject.SetActive(false);

        _ySpeed = -500f;

        _setOpeningNextUpdate = 5;

        _titleText.Text     = title;
        _positiveText.Text  = positive;
        _negativeText.Text  = negative;

        _positiveAction     = positiveAction;
        _negativeAction     = negativeAction;
        _validationFunction = validationFunction;

        // The icon argument names an animation on the icon sprite.
        _icon.PlayAnim( icon );
    }

    public void Hide()
    {
        _blackBackGround.gameObject.SetActive(false);
        State = PopupState.Closing;
        _ySpeed = -700f;

        while( GameManager.UIManager.uiCameras.Length > 0)
        {
            GameManager.UIManager.RemoveCamera(0);
        }

        for(int i=0; i < _tempCameras.Count ; i++)
        {
            GameManager.UIManager.AddCamera( _tempCameras[i].camera, _tempCameras[i].mask, _tempCameras[i].rayDepth, i );
        }
    }

    #region Events

        public void OkEvent()
        {
            if ( State == PopupState.Show )
            {
                string text = _fieldText.Text;

                // Rejected text leaves the popup open with the text still in the field.
                if( _validationFunction( text ) )
                {
                    Hide();
                    _positiveAction( text) ;
                }
            }
        }

        public void BackEvent()
        {
            if ( State == PopupState.Show )
            {
                // Hide runs before the callback, so the saved cameras are already back when the
                // negative action runs.
                Hide();
                _negativeAction();
            }
        }

    #endregion
}
