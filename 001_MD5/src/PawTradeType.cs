/*
 * Trade kinds for care items and shop purchases, numbered in declaration order from GiveSoap at 0
 * to BuyBone at 30.
 */
#region

#endregion

public enum PawTradeType
{
    //Pet Care
    GiveSoap,
    GiveShampoo,
    GiveShampooPro,
    GiveVitamin,
    //Pet Shop  				
    BuyBear,
    BuyBall,
    BuyDuck,
    BuyFrog,
    BuyHedgehog,
    BuyBedBasic,
    BuyBedChic,
    BuyFoodBowlBasic,
    BuyFoodBowlMetallic,
    BuyFoodBowlAuto,
    BuyWaterBowlBasic,
    BuyWaterBowlMetallic,
    BuyWaterBowlAuto,
    BuyRock0,
    BuyRock1,
    BuyGrass0,
    BuyGrass1,
    BuyTree0,
    /// <summary>
    /// GiveSnack is 22, inside the shop run; moving it would renumber every member after it.
    /// </summary>
    GiveSnack,
    BuyTree1,
    BuyTree2,
    BuyHydrant,
    BuyGrass2,
    BuyGrass3,
    GivePill,
    GiveAntibiotic,
    BuyBone
}
