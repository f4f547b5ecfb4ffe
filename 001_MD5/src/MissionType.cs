/*
 * Mission identifiers with explicit numbers. They cover one-off goals such as the first pet,
 * building each item and clearing walls, numbered runs of repeated goals, and reach-level goals
 * from 1033 up.
 */
#region

#endregion

public enum MissionType
{
    /// <summary>
    /// Every value is written out, so reordering the lines does not change any mission's number.
    /// </summary>
    BuyFirstPet = 0,
    Construct_FoodBowlBasic = 1,
    Construct_FoodBowlMetallic = 2,
    Construct_FoodBowlAuto = 3,
    Construct_WaterBowlBasic = 4,
    Construct_WaterBowlMetallic = 5,
    Construct_WaterBowlAuto = 6,
    Construct_BedBasic = 7,
    Construct_BedChic = 8,
    Construct_Ball = 9,
    Construct_Bear = 10,
    Construct_Duck = 11,
    Construct_Frog = 12,
    Construct_Hedgehog = 13,
    Construct_Grass0 = 14,
    Construct_Grass1 = 15,
    Construct_Grass2 = 16,
    Construct_Grass3 = 17,
    Construct_Rock0 = 18,
    Construct_Rock1 = 19,
    Construct_Tree0 = 20,
    Construct_Tree1 = 21,
    Construct_Tree2 = 22,
    Construct_Hydrant = 23,
    /// <summary>
    /// Repeated goals come in runs of five, suffixed _0 to _4, with consecutive values. For
    /// example, Collect_Pee_0 to Collect_Pee_4 are 24 to 28, so subtracting the run's first value
    /// gives the suffix.
    /// </summary>
    Collect_Pee_0 = 24,
    Collect_Pee_1 = 25,
    Collect_Pee_2 = 26,
    Collect_Pee_3 = 27,
    Collect_Pee_4 = 28,
    Collect_Poo_0 = 29,
    Collect_Poo_1 = 30,
    Collect_Poo_2 = 31,
    Collect_Poo_3 = 32,
    Collect_Poo_4 = 33,
    /// <summary>
    /// Remove_WallObstacle and Remove_Wall are single goals, 34 and 35, between the collect and
    /// fill runs.
    /// </summary>
    Remove_WallObstacle = 34,
    Remove_Wall = 35,
    /// <summary>
    /// Fill_Food_0 to Fill_Food_4 are 36 to 40, and Fill_Water_0 to Fill_Water_4 follow as 41 to
    /// 45.
    /// </summary>
    Fill_Food_0 = 36,
    Fill_Food_1 = 37,
    Fill_Food_2 = 38,
    Fill_Food_3 = 39,
    Fill_Food_4 = 40,
    Fill_Water_0 = 41,
    Fill_Water_1 = 42,
    Fill_Water_2 = 43,
    Fill_Water_3 = 44,
    Fill_Water_4 = 45,
    Repair_Bed_0 = 46,
    Repair_Bed_1 = 47,
    Repair_Bed_2 = 48,
    Repair_Bed_3 = 49,
    Repair_Bed_4 = 50,
    Repair_Toy_0 = 51,
    Repair_Toy_1 = 52,
    Repair_Toy_2 = 53,
    Repair_Toy_3 = 54,
    Repair_Toy_4 = 55,
    Give_Remedy_0 = 56,
    Give_Remedy_1 = 57,
    Give_Remedy_2 = 58,
    Give_Remedy_3 = 59,
    Give_Remedy_4 = 60,
    Give_Bath_0 = 61,
    Give_Bath_1 = 62,
    Give_Bath_2 = 63,
    Give_Bath_3 = 64,
    Give_Bath_4 = 65,
    /// <summary>
    /// Training runs follow for Sit, LayDown, PlayDead and GiveFive, five each, covering 66 to 85.
    /// </summary>
    Train_Sit_0 = 66,
    Train_Sit_1 = 67,
    Train_Sit_2 = 68,
    Train_Sit_3 = 69,
    Train_Sit_4 = 70,
    Train_LayDown_0 = 71,
    Train_LayDown_1 = 72,
    Train_LayDown_2 = 73,
    Train_LayDown_3 = 74,
    Train_LayDown_4 = 75,
    Train_PlayDead_0 = 76,
    Train_PlayDead_1 = 77,
    Train_PlayDead_2 = 78,
    Train_PlayDead_3 = 79,
    Train_PlayDead_4 = 80,
    Train_GiveFive_0 = 81,
    Train_GiveFive_1 = 82,
    Train_GiveFive_2 = 83,
    Train_GiveFive_3 = 84,
    Train_GiveFive_4 = 85,
    /// <summary>
    /// Coin pickup has a longer run of fifteen, Pick_Coins_0 to Pick_Coins_14, numbered 86 to 100.
    /// </summary>
    Pick_Coins_0 = 86,
    Pick_Coins_1 = 87,
    Pick_Coins_2 = 88,
    Pick_Coins_3 = 89,
    Pick_Coins_4 = 90,
    Pick_Coins_5 = 91,
    Pick_Coins_6 = 92,
    Pick_Coins_7 = 93,
    Pick_Coins_8 = 94,
    Pick_Coins_9 = 95,
    Pick_Coins_10 = 96,
    Pick_Coins_11 = 97,
    Pick_Coins_12 = 98,
    Pick_Coins_13 = 99,
    Pick_Coins_14 = 100,
    /// <summary>
    /// Construct_Bone is 101, after the coin run rather than beside the other Construct goals
    /// numbered 1 to 23.
    /// </summary>
    Construct_Bone = 101,
    /// <summary>
    /// Reach-level values are 1000 plus the level in the name. For example, Reach_Level_50 is 1050,
    /// and subtracting 1000 gives 50. Levels start at 33, and no member has a number from 102 to
    /// 1032.
    /// </summary>
    Reach_Level_33 = 1033,
    Reach_Level_34 = 1034,
    Reach_Level_35 = 1035,
    Reach_Level_36 = 1036,
    Reach_Level_37 = 1037,
    Reach_Level_38 = 1038,
    Reach_Level_39 = 1039,
    Reach_Level_40 = 1040,
    Reach_Level_41 = 1041,
    Reach_Level_42 = 1042,
    Reach_Level_43 = 1043,
    Reach_Level_44 = 1044,
    Reach_Level_45 = 1045,
    Reach_Level_46 = 1046,
    Reach_Level_47 = 1047,
    Reach_Level_48 = 1048,
    Reach_Level_49 = 1049,
    Reach_Level_50 = 1050,
    Reach_Level_51 = 1051,
    Reach_Level_52 = 1052,
    Reach_Level_53 = 1053,
    Reach_Level_54 = 1054,
    Reach_Level_55 = 1055,
    Reach_Level_56 = 1056,
    Reach_Level_57 = 1057,
    Reach_Level_58 = 1058,
    Reach_Level_59 = 1059,
    Reach_Level_60 = 1060,
    Reach_Level_61 = 1061,
    Reach_Level_62 = 1062,
    Reach_Level_63 = 1063,
    Reach_Level_64 = 1064,
    Reach_Level_65 = 1065,
    Reach_Level_66 = 1066,
    Reach_Level_67 = 1067,
    Reach_Level_68 = 1068,
    Reach_Level_69 = 1069,
    Reach_Level_70 = 1070,
    Reach_Level_71 = 1071,
    Reach_Level_72 = 1072,
    Reach_Level_73 = 1073,
    Reach_Level_74 = 1074,
    Reach_Level_75 = 1075,
    Reach_Level_76 = 1076,
    Reach_Level_77 = 1077,
    Reach_Level_78 = 1078,
    Reach_Level_79 = 1079,
    Reach_Level_80 = 1080,
    Reach_Level_81 = 1081,
    Reach_Level_82 = 1082,
    Reach_Level_83 = 1083,
    Reach_Level_84 = 1084,
    Reach_Level_85 = 1085,
    Reach_Level_86 = 1086,
    Reach_Level_87 = 1087,
    Reach_Level_88 = 1088,
    Reach_Level_89 = 1089,
    Reach_Level_90 = 1090,
    Reach_Level_91 = 1091,
    Reach_Level_92 = 1092,
    Reach_Level_93 = 1093,
    Reach_Level_94 = 1094,
    Reach_Level_95 = 1095,
    Reach_Level_96 = 1096,
    Reach_Level_97 = 1097,
    Reach_Level_98 = 1098,
    /// <summary>
    /// Reach_Level_99 is the highest member, at 1099.
    /// </summary>
    Reach_Level_99 = 1099
}
