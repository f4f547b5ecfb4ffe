/*
 * Gives the pet a remedy in a single step. Start plays the jump sound. The first Update adds the
 * remedy's Health increment, awards its XP, stops the sound and returns false, so the action
 * always lasts one animation cycle.
 */
using System;
using UnityEngine;

public class RemedyAction : IAction
{
    #region Constructors (1)

    public RemedyAction(Pet pet, RemedyType remedyType)
    {
        Pet = pet;
        RemedyType = remedyType;
    }

    #endregion

    #region Properties (5)

    private Pet Pet { get; set; }
    public RemedyType RemedyType { get; private set; }

    private RewardXPType RewardXPType
    {
        get
        {
            switch (RemedyType)
            {
                case RemedyType.Vitamin: return RewardXPType.UseVitamin;
                case RemedyType.Pill: return RewardXPType.UsePill;
                case RemedyType.Antibiotic: return RewardXPType.UseAntibiotic;
                default: throw new NotImplementedException();
            }
        }
    }

    private float Increment
    {
        get
        {
            switch (RemedyType)
            {
                case RemedyType.Vitamin: return 0.3f;
                case RemedyType.Pill: return 0.6f;
                case RemedyType.Antibiotic: return 1.0f;
                default: throw new NotImplementedException();
            }
        }
    }

    #endregion Properties

    #region IAction Members (4)

    public bool Update(bool forceQuit)
    {
        // Adds 0.3, 0.6 or 1.0 for Vitamin, Pill or Antibiotic, and the attribute setter limits
        // the result to 1. For example, Health at 0.8 given a pill is stored as 1.
        Pet.AttributeManager[AttributeType.Health].Value = Pet.AttributeManager[AttributeType.Health].Value + Increment;
        // Any remedy type other than the three handled ones throws in Increment or RewardXPType.
        Pet.Level.XP = Pet.Level.XP + Constants.RewardXp[RewardXPType];
        _playedSound = false;
        GameLogic.SoundManager.Jump_FX.StopFX();

        return false;
    }

    private bool _playedSound = false;
    public UpdateType UpdateType
    {
        get { return UpdateType.AnimEnd; }
    }

    public void Start()
    {
        if (!_playedSound)
        {
            _playedSound = true;
            GameLogic.SoundManager.Jump_FX.PlayFX();
        }
    }

    public bool IsEOAction
    {
        get { return false; }
    }

    #endregion
}
