/*
 * Shows a popup where the player names a newly chosen pet. It displays that pet type's animated
 * model over a panel and proposes a random name, and it slides the popup camera in and out. Show
 * swaps in the popup camera, spawns the model, picks a name and arms a five-frame delay. Update
 * counts the delay down, runs the Opening slide, and when Closing ends it destroys the model and
 * deactivates the popup. OkEvent creates the pet through GameLogic and hides; BackEvent opens the
 * pet shop and hides.
 */
using System.Collections.Generic ;
using UnityEngine ;


public class PopupPetNameScript : MonoBehaviour 
{
    public GameObject _foxspAnimPrefab;
    public GameObject _pugAnimPrefab;
    public GameObject _puldoAnimPrefab;
    public GameObject _yorkAnimPrefab;

    public enum PopupState
    {
        Hide
        , Opening
        , Show
        , Closing
    }

    /// <summary>
    /// Candidate names for the pet. Show draws from these until it finds one that no existing pet
    /// has.
    /// </summary>
    private string[] _names = 
    {
        "Muddy"
        ,"Lolo"
        ,"Bob"
        ,"Bolt"
        ,"Astro"
        ,"Tucker"
        ,"Fluffy"
        ,"Skipp"
        ,"Eva" 
    };

    private readonly Vector3 _showPosition = new Vector3(0 , 0 , -10);
    private readonly Vector3 _hidePosition = new Vector3(0 , -480, -10);
    private float            _yAcc = 7000;

    private Transform  _camera ;
    private float      _ySpeed ;
    private PackedSprite _blackBackGround;
    /// <summary>
    /// Model instance spawned by Show. It is destroyed only when the Closing slide ends.
    /// </summary>
    private GameObject _createdPet;

    private UITextField _name;

    private IList < EZCameraSettings > _tempCameras = new List < EZCameraSettings > ();
    /// <summary>
    /// Number of Updates left before Opening starts; 0 means no start is pending.
    /// </summary>
    private int _setOpeningNextUpdate;

    /// <summary>
    /// Kept from Show so that OkEvent creates a pet of the type on display.
    /// </summary>
    private PetType  PetType { get ; set; }

    public  PopupState State { get; private set; }

    void Start()
    {
        _name = transform.parent.FindChild("ps_Panel").FindChild("tf_PetName").GetComponent<UITextField>();

        _camera = transform.parent.FindChild("PopupPetNameCamera");
        _blackBackGround = transform.parent.FindChild("BlackBackground").GetComponent < PackedSprite > ();

        _blackBackGround.gameObject.SetActive(false);

        State = PopupState.Hide;
        _camera.localPosition = _hidePosition;
        State = PopupState.Hide;

        GameLogic.PopupPetName = this;

        transform.parent.gameObject.SetActive(false);
    }

    void Update()
    {
        // Show sets this to 5, so the fifth Update after it switches to Opening; until then the
        // camera stays at the hidden position.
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
                // Speed starts negative, set by Show or Hide, so the camera first drifts away from
                // its target and then speeds toward it by 7000 per second.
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
                    // The model is removed only after the camera is off screen, so it stays
                    // visible while the popup slides down.
                    if( _createdPet != null)
                    {
                        Destroy( _createdPet.gameObject ) ;
                        _createdPet = null;
                    }
                    _camera.localPosition = _hidePosition;
                    State = PopupState.Hide;
                    transform.parent.gameObject.SetActive(false);
                }

                break;
        }
    }

    public void Show( PetType petType)
    {
        // Every current UI camera is stashed and removed, so the popup camera is the only one
        // until Hide.
        _tempCameras.Clear();
        while( GameManager.UIManager.uiCameras.Length > 0)
        {
            _tempCameras.Add( GameManager.UIManager.uiCameras[0] );
            GameManager.UIManager.RemoveCamera(0);
        }

        LayerMask mask = new LayerMask();
        mask.value = 256;
        GameManager.UIManager.AddCamera( _camera.camera, mask, float.PositiveInfinity, 0 );

        GameObject petAnimPrefab = null;

        // Chooses the prefab for the given type; for any other type the method returns before
        // spawning anything.
        switch( petType)
        {
            case PetType.Fox:
                petAnimPrefab = _foxspAnimPrefab;
                break;
            case PetType.Pug:
                petAnimPrefab = _pugAnimPrefab;
                break;
            case PetType.Puldo:
                petAnimPrefab = _puldoAnimPrefab;
                break;
            case PetType.York:
                petAnimPrefab = _yorkAnimPrefab;
                break;
            default:
                return;
        }

        // Spawned at the PlaceToPet marker and parented under the popup root, so it is activated
        // and deactivated together with the popup.
        _createdPet = (GameObject)Instantiate( petAnimPrefab , transform.parent.FindChild("ps_Panel").FindChild("PlaceToPet").position , Quaternion.identity);
        _createdPet.transform.parent = transform.parent;

        string name = string.Empty;
        bool valid;

        do
        {

            // Draws again whenever the name matches an existing pet's. For example, if Bob and
            // Bolt are taken, drawing either one is rejected and the loop tries again.
            name = _names[ Random.Range(0, _names.Length) ];

            valid = true;

            foreach(Pet item in GameLogic.Instance.Pets)
            {
                if( item.Name == name)
                {
                    valid = false;
                    break;
                }
            }
        } while( valid == false );

        _name.Text = name;

        _createdPet.animation.Play("idle");

        GameLogic.PanelsScript.ForceFalse();

        PetType = petType;

        transform.parent.gameObject.SetActive(true);
        _blackBackGround.gameObject.SetActive(false);

        _ySpeed = -500f;

        // Opening begins five Updates later rather than here; State keeps its current value until
        // then.
        _setOpeningNextUpdate = 5;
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
            GameLogic.SoundManager.Button_FX.PlayFX();
            if ( State == PopupState.Show )
            {
                // Requires at least two non-space characters. "A" or " B " is rejected while "Bo"
                // passes, and the untrimmed text is what gets passed on.
                if( _name.Text.Trim().Length > 1)
                {
                    GameLogic.Instance.NewPet( PetType, _name.Text );
                    Hide();
                }
            }
        }

        public void BackEvent()
        {
            GameLogic.SoundManager.Button_FX.PlayFX();
            if ( State == PopupState.Show )
            {
                // Only acts in Show, so presses during the slides are ignored. The pet shop is
                // opened before this popup starts closing.
                GameLogic.PanelsScript.OpenPetShop();
                Hide();
            }
        }

    #endregion
}
