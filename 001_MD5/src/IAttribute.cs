/*
 * Numeric attribute value, readable and writable, tagged with its AttributeType.
 */
#region

#endregion

public interface IAttribute
{
    float Value { get; set; }
    AttributeType AttributeType { get; }
}
