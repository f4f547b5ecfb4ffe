/*
 * Pet animation states; Stand is 0 and each later member counts up from it.
 */
#region

#endregion

public enum AnimationType
{
    Stand = 0,
    Walk,
    Idle,
    GiveFive,
    Sit,
    Sleep,
    Bath,
    Run,
    PlayDead,
    Poo,
    Sick,
    Jump,
    Eat,
    Pee,
    Drink,
    LayDown,
    Play
}
