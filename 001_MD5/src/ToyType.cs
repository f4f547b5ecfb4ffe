/// <summary>
/// Five toy kinds, numbered 0 to 4 in declared order.
/// </summary>
public enum ToyType
{
	Ball,
	Bear, 
	Duck, 
	Frog, 
	Hedgehog,
}
