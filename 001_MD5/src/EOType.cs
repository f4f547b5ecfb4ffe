/*
 * Environment object kinds: a single Toy entry, beds, bowls, Obstacle, Pee, Poo, Bone and
 * Gravestone.
 */
#region

#endregion

public enum EOType
{
    Toy,
    Bed_Basic,
    Bed_Chic,
    FoodBowl_Basic,
    FoodBowl_Metallic,
    FoodBowl_Auto,
    Obstacle,
    Pee,
    Poo,
    WaterBowl_Basic,
    WaterBowl_Metallic,
    WaterBowl_Auto,
    Bone,
    Gravestone
}
