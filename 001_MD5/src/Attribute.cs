/*
 * Holds one pet attribute as a float kept between 0 and 1. The starting value depends on the
 * attribute type and is chosen on the first read. Writes are dropped until the highest pet level
 * reaches the level the attribute needs, except for Pee and Poo. A value above 1 is stored as 1. A
 * value below 0 is stored as 0, and the shortfall, divided by 100, is charged to the VitalForce
 * attribute of the same manager.
 */
using UnityEngine;

public class Attribute : IAttribute
{
    #region Fields

    /// <summary>
    /// Stays null until the first read fills it with the type's default, or until an accepted write
    /// stores a value.
    /// </summary>
    private float? _value;

    #endregion

    #region Constructors

    public Attribute(AttributeType attributeType, AttributeManager attributeManager)
    {
        AttributeType = attributeType;
        AttributeManager = attributeManager;
    }

    #endregion

    #region Properties

    private AttributeManager AttributeManager { get; set; }

    #endregion

    #region IAttribute Members

    public float Value
    {
        get
        {
            // Defaults on first read are 0.5 for Thirst, Cleaning and Health, and 0 for Hunger,
            // Obedience and Pee. Any type not listed, such as Poo or VitalForce, starts at 1.
            if (!_value.HasValue)
            {
                switch (AttributeType)
                {
                    case AttributeType.Hunger:
                        _value = 0.0f;
                        break;
                    case AttributeType.Thirst:
                        _value = 0.5f;
                        break;
                    case AttributeType.Obedience:
                        _value = 0.0f;
                        break;
                    case AttributeType.Pee:
                        _value = 0.0f;
                        break;
                    case AttributeType.Cleaning:
                        _value = 0.5f;
                        break;
                    case AttributeType.Health:
                        _value = 0.5f;
                        break;
                    default:
                        _value = 1.0f;
                        break;
                }
            }

            return _value.Value;
        }

        set
        {
            // The level lookup runs before the Pee and Poo tests, so it is evaluated for every
            // type. A rejected write leaves the current value, or the default, unchanged.
            if (GameLogic.Instance.MaxPetLevel < Constants.AttributeRequiredLevel[AttributeType] && AttributeType != AttributeType.Pee && AttributeType != AttributeType.Poo)
                return;

            if (value > 1.0f)
            {
                _value = 1.0f;
            }
            else if (value < 0.0f)
            {
                // Only Obedience, Pee and Poo go below zero at no cost. For example, setting
                // Hunger to -0.2 adds -0.002 to VitalForce and stores 0.
                if (AttributeType != AttributeType.Obedience && AttributeType != AttributeType.Pee && AttributeType != AttributeType.Poo)
                    AttributeManager[AttributeType.VitalForce].Value += (value / 100.0f);
                _value = 0.0f;
            }
            else
            {
                _value = value;
            }
        }
    }

    public AttributeType AttributeType
    {
        get;
        private set;
    }

    #endregion
}
