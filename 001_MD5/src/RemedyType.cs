/*
 * Remedy kinds Vitamin, Pill and Antibiotic, numbered 0 to 2.
 */
#region

#endregion

public enum RemedyType
{
    Vitamin,
    Pill,
    Antibiotic
}
