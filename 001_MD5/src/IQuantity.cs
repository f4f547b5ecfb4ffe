/*
 * Fillable or repairable amount: Quantity against FullQuantity, with a FixType, an IsFixing flag
 * and Fix.
 */
#region

#endregion

public interface IQuantity
{
    bool IsFixing { get; }
    float Quantity { get; }
    float FullQuantity { get; }
    FixType FixType { get; }

    void Fix();
}
