/*
 * Shows the pet as sick. The constructor starts the sick sound, and Start places a sick effect
 * just above the pet mesh and plays its animation. On each animation end the effect's animation is
 * replayed and the action goes on by chance. When it ends, the sound stops and the effect is
 * destroyed.
 */
using UnityEngine;

public class SickAction : IAction
{
    #region Fields

    private bool _playedSound = false;
    private GameObject _fx_Sick;

    #endregion

    #region Constructors (1)

    public SickAction(Pet pet)
    {
        Pet = pet;

        if (!_playedSound)
        {
            _playedSound = true;
            GameLogic.SoundManager.Sick_FX.PlayFX();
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
        // Continues with probability 0.7, so the action lasts about 1 / 0.3 ≈ 3.3 updates on
        // average. A forced remedy ends it on the next update.
        bool returnValue = Pet.IsRemedyForced ? false : Random.value >= 0.3f;

        
        /// START/STOP SICK ANIM
        _fx_Sick.animation.Play();
        
        if (!returnValue)
        {
            _playedSound = false;
            GameLogic.SoundManager.Sick_FX.StopFX();
            Object.Destroy(_fx_Sick.gameObject);
        }

        return returnValue;
    }

    public UpdateType UpdateType
    {
        get { return UpdateType.AnimEnd; }
    }

    public void Start()
    {
        // The effect sits 5 units above the mesh's top, which is scaled by both the root's and the
        // "Pet" child's y scale.
        float height = 5.0f + Pet.transform.FindChild("Pet").GetComponent<SkinnedMeshRenderer>().localBounds.max.y * Pet.transform.localScale.y * Pet.transform.FindChild("Pet").localScale.y;
        //Position particle
        _fx_Sick = (GameObject)Object.Instantiate(GamePrefabs.Instance._fx_Sick, Pet.transform.position + new Vector3(0, height, -30), Quaternion.identity);
        _fx_Sick.transform.parent = Pet.transform;


        // START SICK ANIM
        _fx_Sick.animation.Play();

    }

    public bool IsEOAction
    {
        get { return false; }
    }



    #endregion
}
