/// <summary>
/// Derived happiness: the mean of sleepiness, thirst, hunger, health, cleaning and fun, read from
/// the owning manager. For example, 0.5, 1, 1, 0.5, 1 and 0 give 4/6 ≈ 0.67.
/// </summary>
public class HappinessAttribute : IAttribute
{
	public HappinessAttribute(AttributeType attributeType, AttributeManager attributeManager)
	{
		this.AttributeType = attributeType;
		AttributeManager = attributeManager;
	}

	private AttributeManager AttributeManager { get; set; }

	public float Value
	{
		get
		{
			return
				(AttributeManager[AttributeType.Sleepiness].Value +
				AttributeManager[AttributeType.Thirst].Value +
				AttributeManager[AttributeType.Hunger].Value +
				AttributeManager[AttributeType.Health].Value +
				AttributeManager[AttributeType.Cleaning].Value +
				AttributeManager[AttributeType.Fun].Value)
				/6;
		}
		// Writes are discarded, so the value always comes from the six sources.
		set
		{

		}
	}

	public AttributeType AttributeType
	{
		get;
		private set;
	}
}
