/*
 * Coin reward kinds for repairing beds and toys, refilling food and water bowls, and cleaning pee
 * or poo, numbered 0 to 14.
 */
#region

#endregion

public enum RewardCoinType
{
    RepairBedBasic,
    RepairBedChic,
    RepairBear,
    RepairBall,
    RepairDuck,
    RepairFrog,
    RepairHedgehog,
    FillFoodBasic,
    FillFoodMetallic,
    FillFoodAuto,
    FillWaterBasic,
    FillWaterMetallic,
    FillWaterAuto,
    CleanPee,
    CleanPoo
}
