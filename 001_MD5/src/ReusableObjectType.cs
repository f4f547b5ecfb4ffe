/*
 * The kinds of pooled objects, the key of the framework pool; the game names none of them.
 */
public enum ReusableObjectType
{
}
