/*
 * Events that missions count, one for each player action such as buying, building, collecting,
 * filling, repairing, giving remedies, bathing, training or picking up coins.
 */
#region

#endregion

public enum MissionEventType
{
    Buy_Pet,
    Constructed_FoodBowlBasic,
    Constructed_FoodBowlMetallic,
    Constructed_FoodBowlAuto,
    Constructed_WaterBowlBasic,
    Constructed_WaterBowlMetallic,
    Constructed_WaterBowlAuto,
    Constructed_BedBasic,
    Constructed_BedChic,
    Constructed_Ball,
    Constructed_Bear,
    Constructed_Duck,
    Constructed_Frog,
    Constructed_Hedgehog,
    Constructed_Grass0,
    Constructed_Grass1,
    Constructed_Grass2,
    Constructed_Grass3,
    Constructed_Rock0,
    Constructed_Rock1,
    Constructed_Tree0,
    Constructed_Tree1,
    Constructed_Tree2,
    Constructed_Hydrant,
    Collected_Pee,
    Collected_Poo,
    Removed_WallObstacle,
    Removed_Wall,
    Filled_Food,
    Filled_Water,
    Repaired_Bed,
    Repaired_Toy,
    Gave_Remedy,
    Gave_Bath,
    Trained_Sit,
    Trained_LayDown,
    Trained_PlayDead,
    Trained_GiveFive,
    Picked_Coin,
    /// <summary>
    /// No values are written, so members are numbered from 0 in order and Constructed_Bone is 39;
    /// inserting a member earlier would renumber every member after it.
    /// </summary>
    Constructed_Bone
}
