/*
 * Lets the pet sleep on an environment object, calling the object's Interact on each animation end
 * until it returns false or a forced quit arrives. The constructor resets the object's interaction
 * and starts the sleep sound. Start attaches a sleep particle effect beside the pet, and the final
 * Update stops the sound and destroys that effect. Start must therefore run before Update ends the
 * action.
 */
using UnityEngine;

public class SleepAction : IAction
{
    #region Fields

    private IEnvironmentObject _environmentObject;
    private bool _playedSound = false;
    private GameObject _fx_Sleep;

    #endregion

    #region Constructors (1)

    public SleepAction(Pet pet, IEnvironmentObject environmentObject)
    {
        Pet = pet;
        this._environmentObject = environmentObject;
        this._environmentObject.ResetInteraction();

        if (!_playedSound)
        {
            _playedSound = true;
            GameLogic.SoundManager.Sleep_FX.PlayFX();
        }
    }

    #endregion

    #region Delegates and Events (0)

    #endregion

    #region Methods (0)

    #endregion

    #region Properties (5)

    private Pet Pet { get; set; }

    #endregion Properties

    #region IAction Members (4)

    public bool Update(bool forceQuit)
    {
        // A forced quit skips Interact and ends the sleep on this call.
        bool returnValue = forceQuit ? false : _environmentObject.Interact(Pet);
        if (!returnValue)
        {
            _playedSound = false;
            GameLogic.SoundManager.Sleep_FX.StopFX();
            /// STOP SLEEP ANIM PARTICLE
            Object.Destroy(_fx_Sleep.gameObject);
        }
        return returnValue;
    }

    public UpdateType UpdateType
    {
        get { return UpdateType.AnimEnd; }
    }

    public void Start()
    {
        // The height is 10% of the mesh's bounds max y, scaled by both the root's and the "Pet"
        // child's y scale.
        float height = 0.1f * Pet.transform.FindChild("Pet").GetComponent<SkinnedMeshRenderer>().localBounds.max.y * Pet.transform.localScale.y * Pet.transform.FindChild("Pet").localScale.y;
        // The side offset is 1.4 times the mesh's bounds max x with the same scaling. For example,
        // a max x of 50 at scale 1 puts the effect 70 units along x.
        float width = 1.4f * Pet.transform.FindChild("Pet").GetComponent<SkinnedMeshRenderer>().localBounds.max.x * Pet.transform.localScale.x * Pet.transform.FindChild("Pet").localScale.x;
        //Position particle
        _fx_Sleep = (GameObject)Object.Instantiate(GamePrefabs.Instance._fx_Sleep, Pet.transform.position + new Vector3(width, height, -30), Quaternion.identity);
        _fx_Sleep.transform.parent = Pet.transform;

        // START SLEEP ANIM PARTICLE
        _fx_Sleep.GetComponent<ParticleSystem>().Play();
    }

    public bool IsEOAction
    {
        get { return true; }
    }



    #endregion
}
