/*
 * Pet facial expressions; Stand is 0 and None is last, at 10.
 */
#region

#endregion

public enum ExpressionType
{
    Stand = 0,
    Cheerful,
    Happy,
    Sad,
    Angry,
    Bored,
    Sick,
    Astonished,
    Sleep,
    Dead,
    None
}
