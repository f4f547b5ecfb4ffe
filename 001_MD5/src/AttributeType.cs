/*
 * Pet attributes with explicit numbers; 8 is skipped, so Sleepiness is 9.
 */
#region

#endregion

public enum AttributeType
{
    VitalForce = 0,
    Hunger = 1,
    Thirst = 2,
    Cleaning = 3,
    Fun = 4,
    Obedience = 5,
    Happiness = 6,
    Health = 7,
    Sleepiness = 9,
    Pee = 10,
    Poo = 11
}
