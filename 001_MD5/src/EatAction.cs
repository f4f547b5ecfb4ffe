/*
 * Lets the pet eat from an environment object, calling the object's Interact on each animation end
 * until it returns false or a forced quit arrives. The constructor resets the object's interaction
 * and plays the eat sound. Start places a food particle effect in front of the pet, and the final
 * Update destroys it and stops the sound.
 */
using UnityEngine;

public class EatAction : IAction
{
    #region Fields

    private IEnvironmentObject _environmentObject;
    private bool _playedSound = false;
    private GameObject _fx_Food;

    #endregion

    #region Constructors (1)

    public EatAction(Pet pet, IEnvironmentObject environmentObject)
    {
        Pet = pet;
        this._environmentObject = environmentObject;
        this._environmentObject.ResetInteraction();

        if (!_playedSound)
        {
            _playedSound = true;
            GameLogic.SoundManager.Eat_FX.PlayFX();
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
        // A forced quit ends the action without calling Interact.
        bool returnValue = forceQuit ? false : _environmentObject.Interact(Pet);

        /// STOP FOOD ANIM PARTICLE
        if (!returnValue)
        {
            Object.Destroy(_fx_Food.gameObject);
            _playedSound = false;
            GameLogic.SoundManager.Eat_FX.StopFX();
        }
        return returnValue;
    }

    public UpdateType UpdateType
    {
        get { return UpdateType.AnimEnd; }
    }

    public void Start()
    {
        // The effect is placed at 45% of the pet mesh's top, scaled by both the root's and the
        // "Pet" child's y scale. For example, a bounds max y of 100 with scales 0.5 and 1 gives a
        // height of 22.5.
        float height = 0.45f * Pet.transform.FindChild("Pet").GetComponent<SkinnedMeshRenderer>().localBounds.max.y * Pet.transform.localScale.y * Pet.transform.FindChild("Pet").localScale.y;
        //Position particle
        _fx_Food = (GameObject)Object.Instantiate(GamePrefabs.Instance._fx_Food, Pet.transform.position + new Vector3(-20, height, -30), Quaternion.identity);
        _fx_Food.transform.parent = Pet.transform;

        // START FOOD ANIM PARTICLE
        _fx_Food.GetComponent<ParticleSystem>().Play();
    }

    public bool IsEOAction
    {
        get { return true; }
    }

    #endregion
}
