/*
 * Lets the pet drink from an environment object, calling the object's Interact on each animation
 * end until it returns false or a forced quit arrives. The constructor resets the object's
 * interaction and starts the drink sound. Start attaches a water particle effect to the pet, and
 * the final Update stops the sound and destroys that effect.
 */
using UnityEngine;

public class DrinkAction : IAction
{
    #region Fields

    private IEnvironmentObject _environmentObject;
    private bool _playedSound = false;

    private GameObject _fx_Water;


    #endregion

    #region Constructors (1)

    public DrinkAction(Pet pet, IEnvironmentObject environmentObject)
    {
        Pet = pet;
        this._environmentObject = environmentObject;
        this._environmentObject.ResetInteraction();

        if (!_playedSound)
        {
            _playedSound = true;
            GameLogic.SoundManager.Drink_FX.PlayFX();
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
        // On a forced quit the ternary skips Interact entirely, and the action ends on this call.
        bool returnValue = forceQuit ? false : _environmentObject.Interact(Pet);
	
        /// STOP WATER ANIM PARTICLE
	    if (!returnValue)
	    {
		    this._playedSound = false;
		    GameLogic.SoundManager.Drink_FX.StopFX();
            Object.Destroy(_fx_Water.gameObject);
	    }
	    else
	    {
		    // The particle system is replayed on every cycle in which drinking goes on.
		    _fx_Water.GetComponent<ParticleSystem>().Play();
	    }
	    return returnValue;

    }

    public UpdateType UpdateType
    {
        get { return UpdateType.AnimEnd; }
    }

    public void Start()
    {
        //Position particle
	    _fx_Water = (GameObject)Object.Instantiate(GamePrefabs.Instance._fx_Water, Pet.transform.position + new Vector3(40, 15, -30), Quaternion.identity);
	    _fx_Water.transform.parent = Pet.transform;

	    // START WATER ANIM PARTICLE
	    _fx_Water.GetComponent<ParticleSystem>().Play();
    }

    public bool IsEOAction
    {
        get { return true; }
    }

    #endregion
}
