/*
 * Lets the pet play with an environment object. The constructor resets the object's interaction,
 * and each animation end calls Interact until it returns false. A forced quit ends the action at
 * once without calling Interact. Start does nothing.
 */
using UnityEngine;

public class PlayAction : IAction
{
    #region Fields

    private Pet _pet;
    private IEnvironmentObject _environmentObject;

    #endregion

    #region Constructors (1)

    public PlayAction(Pet pet, IEnvironmentObject environmentObject)
    {
        _pet = pet;
        this._environmentObject = environmentObject;
        this._environmentObject.ResetInteraction();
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
        if (forceQuit) return false;
        return _environmentObject.Interact(_pet);
    }

    public UpdateType UpdateType
    {
        get { return UpdateType.AnimEnd; }
    }

    public void Start()
    {
    }

    public bool IsEOAction
    {
        get { return true; }
    }

    #endregion
}
