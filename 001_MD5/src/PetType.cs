/*
 * Pet kinds Pug, Fox, Puldo and York, numbered 0 to 3.
 */
#region

#endregion

public enum PetType
{
    Pug,
    Fox,
    Puldo,
    York
}
