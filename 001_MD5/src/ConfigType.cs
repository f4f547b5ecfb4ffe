/*
 * Placeable item kinds: five toys, two beds, three food bowls, three water bowls and Bone.
 */
#region

#endregion

public enum ConfigType
{
    Ball,
    Bear,
    Duck,
    Frog,
    Hedgehog,
    Bed_Basic,
    Bed_Chic,
    FoodBowl_Basic,
    FoodBowl_Metallic,
    FoodBowl_Auto,
    WaterBowl_Basic,
    WaterBowl_Metallic,
    WaterBowl_Auto,
    Bone
}
