/*
 * XP reward kinds for bath products, remedies, correct tricks, toy play, beds, food, water and
 * Bone, numbered 0 to 24 in order.
 */
#region

#endregion

public enum RewardXPType
{
    UseSoap,
    UseShampoo,
    UseShampooPro,
    UseVitamin,
    UsePill,
    UseAntibiotic,
    CorrectSit,
    CorrectLayDown,
    CorrectPlayDead,
    CorrectGiveFive,
    CorrectActionMax,
    PlayBear,
    PlayBall,
    PlayDuck,
    PlayFrog,
    PlayHedgehog,
    SleepBedBasic,
    SleepBedChic,
    EatFoodBasic,
    EatFoodMetallic,
    EatFoodAuto,
    WaterBasic,
    WaterMetallic,
    WaterAuto,
    EatBone
}
