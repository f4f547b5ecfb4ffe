/*
 * The give-five trick: it waits for the player's feedback as the sit trick does, playing its own animation.
 */
public class GiveMeFiveAction : SitAction
{
    public GiveMeFiveAction(Pet pet) : base(pet)
    {
    }

    protected override AnimationType Animation
    {
        get { return AnimationType.GiveFive; }
    }
}
