/*
 * Keeps the pet in a petting action for two animation cycles. Update returns true on its first and
 * second calls and false on the third, and forceQuit is ignored.
 */
using UnityEngine;

public class PetAction : IAction
{
    #region Fields

    private int _times = 0;

    #endregion

    #region Constructors

    public PetAction(Pet pet)
    {
        Pet = pet;
    }

    #endregion

    #region Properties

    private Pet Pet { get; set; }

    #endregion

    #region IAction Members

    public bool Update(bool forceQuit)
    {
        _times++;
        return _times <= 2;
    }

    public UpdateType UpdateType
    {
        get { return UpdateType.AnimEnd; }
    }

    public void Start() { }

    public bool IsEOAction
    {
        get { return false; }
    }

    #endregion
}
