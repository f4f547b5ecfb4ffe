/*
 * Three-way result numbered -1, 0 and 1, so a cast to int gives its sign.
 */
#region

#endregion

public enum Feedback
{
    Negative = -1,
    None = 0,
    Positive = 1
}
