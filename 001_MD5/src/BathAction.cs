/*
 * Bathes the pet over several animation cycles. Each Update raises Cleaning by 0.01 times 1, 2 or
 * 3 (for Soap, Shampoo or ShampooPro) and awards that bath's XP. The bath ends once Cleaning
 * reaches a cap fixed in the constructor. Start plays the bath sound and attaches a bubble effect
 * to the pet, and the final Update stops the sound and destroys that effect, so Start must run
 * before Update.
 */
using System;
using UnityEngine;

public class BathAction : IAction
{
    #region Fields

    private GameObject _fx_Bubble;
    private bool _playedSound = false;
    #endregion

    #region Constructors (1)

    public BathAction(Pet pet, BathType bathType)
    {
        Pet = pet;
        BathType = bathType;

        switch (BathType)
        {
            case BathType.Soap:
                {
                    // The cap is the current Cleaning plus 0.5, 0.75 or 1.0, limited to 1. With
                    // Cleaning at 0.4, soap caps at 0.9 and ShampooPro caps at 1.
                    MaxValue = Mathf.Min(1.0f, Pet.AttributeManager[AttributeType.Cleaning].Value + 0.5f);
                } break;
            case BathType.Shampoo:
                {
                    MaxValue = Mathf.Min(1.0f, Pet.AttributeManager[AttributeType.Cleaning].Value + 0.75f);
                } break;
            case BathType.ShampooPro:
                {
                    MaxValue = Mathf.Min(1.0f, Pet.AttributeManager[AttributeType.Cleaning].Value + 1.0f);
                } break;
            default:
                // Only the three handled bath types can be constructed, so the switches in
                // RewardXPType and SpeedMultiplier see no other value.
                throw new NotImplementedException();
        }
    }

    #endregion

    #region Delegates and Events (0)

    #endregion

    #region Methods (0)

    #endregion

    #region Properties (5)

    private Pet Pet { get; set; }
    public BathType BathType { get; private set; }

    private RewardXPType RewardXPType
    {
        get
        {
            switch (BathType)
            {
                case BathType.Soap: return RewardXPType.UseSoap;
                case BathType.Shampoo: return RewardXPType.UseShampoo;
                case BathType.ShampooPro: return RewardXPType.UseShampooPro;
                default: throw new NotImplementedException();
            }
        }
    }

    private float _speed = 0.01f;
    private float SpeedMultiplier
    {
        get
        {
            switch (BathType)
            {
                case BathType.Soap: return 1.0f;
                case BathType.Shampoo: return 2.0f;
                case BathType.ShampooPro: return 3.0f;
                default: throw new NotImplementedException();
            }
        }
    }

    private float MaxValue { get; set; }

    #endregion Properties

    #region IAction Members (4)

    public bool Update(bool forceQuit)
    {
        // XP is added on every call, not once per bath. With soap at 0.01 per call, going from 0.4
        // to 0.9 takes about 50 updates and pays XP 50 times.
        Pet.AttributeManager[AttributeType.Cleaning].Value += _speed * SpeedMultiplier;
        Pet.Level.XP += Constants.RewardXp[RewardXPType];

        // forceQuit is ignored; reaching the cap is the only way this bath ends.
        if (Pet.AttributeManager[AttributeType.Cleaning].Value >= MaxValue)
        {
            _playedSound = false;
            GameLogic.SoundManager.Bath_FX.StopFX();
            UnityEngine.Object.Destroy(_fx_Bubble.gameObject);
            return false;
        }
        return true;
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
            GameLogic.SoundManager.Bath_FX.PlayFX();
        }

        _fx_Bubble = (GameObject)UnityEngine.Object.Instantiate(GamePrefabs.Instance._fx_Bubble, Pet.transform.position + new Vector3(10, 20, -60), Quaternion.identity);
        _fx_Bubble.transform.parent = Pet.transform;
    }

    public bool IsEOAction
    {
        get { return false; }
    }

    #endregion
}
