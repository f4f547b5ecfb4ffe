/*
 * Bath products Soap, Shampoo and ShampooPro, numbered 0 to 2.
 */
#region

#endregion

public enum BathType
{
    Soap,
    Shampoo,
    ShampooPro
}
