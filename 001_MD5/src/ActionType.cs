/*
 * Pet actions numbered in order from 0, with None last at 12.
 */
#region

#endregion

public enum ActionType
{
    Play,
    Eat,
    Drink,
    Walk,
    Run,
    Sleep,
    Poo,
    Pee,
    Sit,
    Lay,
    PlayDead,
    Jump,
    None
}
