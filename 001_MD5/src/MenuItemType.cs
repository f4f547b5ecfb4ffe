/*
 * Menu entries for gifts, training, pet shop, construction and edit tools, each with an explicit
 * number from 18 to 61. No member is below 18, so 0 does not match any named entry.
 */
#region

#endregion

public enum MenuItemType
{
    GiftSoap = 18,
    GiftShampoo = 19,
    GiftShampooPro = 20,
    GiftVitamin = 21,
    GiftPill = 22,
    GiftAntibiotic = 23,
    TrainingSnack = 24,
    TrainingScold = 25,
    TrainingSit = 26,
    TrainingLayDown = 27,
    TrainingPlayDead = 28,
    TrainingGiveFive = 29,
    PetShopPet1 = 30,
    PetShopPet2 = 31,
    PetShopPet3 = 32,
    PetShopPet4 = 33,
    ConstructBear = 34,
    ConstructBall = 35,
    ConstructDuck = 36,
    ConstructFrog = 37,
    ConstructHedgehog = 38,
    ConstructBedBasic = 39,
    ConstructBedChic = 40,
    ConstructFoodBowlBasic = 41,
    ConstructFoodBowlMetallic = 42,
    ConstructFoodBowlAuto = 43,
    ConstructWaterBowlBasic = 44,
    ConstructWaterBowlMetallic = 45,
    ConstructWaterBowlAuto = 46,
    ConstructRock0 = 47,
    ConstructRock1 = 48,
    ConstructGrass0 = 49,
    ConstructGrass1 = 50,
    ConstructGrass2 = 51,
    ConstructGrass3 = 52,
    ConstructTree0 = 53,
    ConstructTree1 = 54,
    ConstructTree2 = 55,
    ConstructHydrant = 56,
    EditMove = 57,
    EditDelete = 58,
    EditFill = 59,
    EditRepair = 60,
    /// <summary>
    /// ConstructBone is 61, placed after the Edit entries rather than in the Construct run from 34
    /// to 56.
    /// </summary>
    ConstructBone = 61
}
