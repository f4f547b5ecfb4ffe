/*
 * Two-way horizontal alignment, with Left as 0 and Right as 1.
 */
#region

#endregion

public enum HorizontalAlignType
{
    Left,
    Right
}
