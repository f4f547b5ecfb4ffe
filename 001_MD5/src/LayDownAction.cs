/*
 * The lay-down trick: it waits for the player's feedback as the sit trick does, playing its own animation.
 */
public class LayDownAction : SitAction
{
    public LayDownAction(Pet pet) : base(pet)
    {
    }

    protected override AnimationType Animation
    {
        get { return AnimationType.LayDown; }
    }
}
