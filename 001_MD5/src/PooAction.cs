/*
 * Makes the pet poo on the grid cell closest to it. If that cell is empty, the constructor creates
 * a poo object from the prefab, places and scales it, and links cell and object to each other.
 * Each animation end calls the object's Interact until it returns false. Start plays the poo sound
 * once, passing 1 to PlayFX. The final Update only clears the sound flag, and forceQuit is
 * ignored.
 */
using UnityEngine;

public class PooAction : IAction
{
    #region Fields

    private Pet _pet;
    private IEnvironmentObject _environmentObject;
    private Cell _cell;
    private bool _playedSound = false;

    #endregion

    #region Constructors (1)

    public PooAction(Pet pet)
    {
        _pet = pet;
        _cell = Grid.Instance.GetClosestCell(_pet.transform.position.x, _pet.transform.position.y, false);

        // Create poo
        if (_cell.EnvironmentObject == null)
        {
            _environmentObject = (IEnvironmentObject)((GameObject)Object.Instantiate(GamePrefabs.Instance._pooPrefab)).GetComponent(typeof(IEnvironmentObject));
            _environmentObject.MyTransform.parent = _cell.Column.transform;
            // The depth offset comes from the object's own AdjustZDepth rather than a fixed
            // amount, which is evaluated here on the newly created object.
            _environmentObject.MyTransform.position = _cell.Position + new Vector3(0, 0, Grid.Instance.ZDepth(_cell.Position.y + _environmentObject.AdjustZDepth));
            // The scale is the pet's x scale plus 0.1, capped at 1. A pet at 0.95 leaves poo at
            // scale 1.
            _environmentObject.MyTransform.localScale = Vector3.one * Mathf.Min(1.0f, _pet.transform.localScale.x + 0.1f);
            _environmentObject.CellsUsedInGrid = new[] { _cell };
            _cell.EnvironmentObject = _environmentObject;
            _environmentObject.ResetInteraction();
        }
    }

    #endregion

    #region Delegates and Events (0)

    #endregion

    #region Methods (0)

    #endregion

    #region Properties (5)



    #endregion Properties

    #region IAction Members (4)

    public bool Update(bool forceQuit)
    {
        bool returnValue = _environmentObject.Interact(_pet);

        if (!returnValue)
        {
            // The flag is reset so a later Start can play the sound again; the sound itself is not
            // stopped here.
            if (_playedSound)
            {
                _playedSound = false;
            }

        }
        return returnValue;
    }

    public UpdateType UpdateType
    {
        get { return UpdateType.AnimEnd; }
    }

    public void Start()
    {
        if (!_playedSound)
        {
            _playedSound = true;
            GameLogic.SoundManager.Poo_FX.PlayFX(1);
        }
    }

    public bool IsEOAction
    {
        get { return false; }
    }

    #endregion

}
