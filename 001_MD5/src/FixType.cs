/*
 * Refill and repair kinds; None is -1, so the real kinds start at 0.
 */
#region

#endregion

public enum FixType
{
    None = -1,
    FillFood = 0,
    FillWater = 1,
    RepairBed = 2,
    RepairToy = 3
}
