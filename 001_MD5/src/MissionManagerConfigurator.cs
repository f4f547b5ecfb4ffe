/*
 * Builds the game's whole mission catalogue and registers it in a caller-supplied MissionManager
 * keyed by each mission's Id. Configure calls one private helper per mission family, and each
 * helper builds GenericMission, TrainMission or ReachLevelMission instances. Most helpers give
 * their missions Dependencies: the entry mission of a family is gated by MaxPetLevelMD on a menu
 * item's ValueToUnlock, and each later tier is chained to the one before it through
 * AnotherMissionsMD. Titles are resolved from Strings when Configure runs, so the resolved text is
 * what the missions hold. Completion either goes through Callback or hands the delegate over
 * directly.
 */
using FrozenFramework;

/// <summary>
/// Static and stateless: every helper receives the manager and the completion delegate as
/// parameters, so nothing here survives between calls except what gets stored in the manager and
/// captured by the closures.
/// </summary>
public static class MissionManagerConfigurator
{
    /// <summary>
    /// Entry point. Runs the seventeen family helpers in a fixed order, passing the same manager
    /// and delegate to each. The delegate is captured by lambdas or handed to constructors, so it
    /// stays reachable for as long as the registered missions do. Strings and Constants must
    /// already be usable when this runs, because every helper reads them immediately.
    /// </summary>
    public static void Configure(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        // The helpers only write into the manager and never read from it. Dependencies name
        // prerequisites by MissionType value rather than by instance, so this call order decides
        // only the order of registration.
        ConfigureBuyPet(_missionManager, missionAccomplished);
        ConfigureWall(_missionManager, missionAccomplished);
        ConfigureBath(_missionManager, missionAccomplished);
        ConfigureHeal(_missionManager, missionAccomplished);
        ConfigureSitMissions(_missionManager, missionAccomplished);
        ConfigureLayDownMissions(_missionManager, missionAccomplished);
        ConfigurePlayDeadMissions(_missionManager, missionAccomplished);
        ConfigureGiveFiveMissions(_missionManager, missionAccomplished);
        ConfigureConstructsMissions(_missionManager, missionAccomplished);
        ConfigureFoodFills(_missionManager, missionAccomplished);
        ConfigureWaterFills(_missionManager, missionAccomplished);
        ConfigureBedRepairs(_missionManager, missionAccomplished);
        ConfigureToyRepairs(_missionManager, missionAccomplished);
        ConfigurePees(_missionManager, missionAccomplished);
        ConfigurePoos(_missionManager, missionAccomplished);
        ConfigurePickCoins(_missionManager, missionAccomplished);
        // Registered last. Its missions get no Dependencies here, and it is the one helper that
        // builds titles and Ids in a loop rather than spelling them out.
        ConfigureReachLevel(_missionManager, missionAccomplished);
    }

    /// <summary>
    /// Shared completion path for every mission built with a lambda. It unlocks the given Play
    /// Games achievement and then runs the caller's delegate, so one closure per mission ties a
    /// specific achievement ID to the common notification.
    /// </summary>
    private static void Callback(string achievementId, System.Action missionAccomplished)
    {
        // The unlock runs before the notification. If this call throws, missionAccomplished is
        // never reached for that completion.
        PlayGameServices.unlockAchievement(achievementId, true);
        // Invoked with no null check. A null delegate from Configure would surface here as an
        // exception, after the achievement call has already been made.
        missionAccomplished();
    }

    /// <summary>
    /// Single-mission family: one Buy_Pet event completes it, and it is the only helper whose
    /// mission has no tiers and no Dependencies at all.
    /// </summary>
    private static void ConfigureBuyPet(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        // No Dependencies are assigned, so the only requirement is whatever GenericMission itself
        // imposes. The 100f and RewardType.Coin sit in the reward positions, and the integer 1 in
        // the position that later families raise tier by tier.
        IMission<MissionType, MissionEventType, RewardType> mission = new GenericMission(
            MissionType.BuyFirstPet,
            new RawStringGVM(Strings.Get(StringsKeys.Mission_BuyFirstPet)),
            100f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Buy_Pet },
            () => Callback("ACHIEVEMENT_ID_BUY_FIRST_PET", missionAccomplished)
        );
        // The key is read back from mission.Id rather than taken from the MissionType literal, so
        // the stored key always matches whatever identity the mission reports.
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Registers twenty-four one-shot purchase missions, one per buildable object. Each mission
    /// listens for exactly one Constructed_ event, is gated only by that object's own menu unlock
    /// value, and is never chained to another construct mission.
    /// </summary>
    private static void ConfigureConstructsMissions(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        // One variable is reused for every object below. Each mission is fully configured and
        // stored before the variable is overwritten, so every registered entry stays a distinct
        // instance.
        IMission<MissionType, MissionEventType, RewardType> mission;

        // FoodBowlBasic Mission
        string missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_FoodBowlBasic);
        // The title says Mission_Buy while the type and event say Construct/Constructed. The event
        // array, not the wording, decides what completes the mission.
        mission = new GenericMission(
            MissionType.Construct_FoodBowlBasic,
            new RawStringGVM(missionTitle),
            80f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Constructed_FoodBowlBasic },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_FOOD_BOWL_BASIC", missionAccomplished)
        );

        // The gate is read from the same MenuItemConfig entry that unlocks the item in the menu.
        // Changing an item's ValueToUnlock there therefore moves this mission's gate as well, as
        // long as it happens before Configure runs.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructFoodBowlBasic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // FoodBowlMetallic Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_FoodBowlMetallic);
        // From here on the families pass RewardType.XP. The floats climb within each object line,
        // for example 80f, 150f and 350f across the three food bowls.
        mission = new GenericMission(
            MissionType.Construct_FoodBowlMetallic,
            new RawStringGVM(missionTitle),
            150f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_FoodBowlMetallic },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_FOOD_BOWL_METALLIC", missionAccomplished)
        );
        // Each object reads its own MenuItemType key, so a mission never becomes available earlier
        // than the item it asks the player to buy.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructFoodBowlMetallic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // FoodBowlAuto Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_FoodBowlAuto);
        // Automatic bowl, the top of the food-bowl line at 350f. None of its missions depend on
        // the basic or metallic bowl missions, only on their own level gates.
        mission = new GenericMission(
            MissionType.Construct_FoodBowlAuto,
            new RawStringGVM(missionTitle),
            350f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_FoodBowlAuto },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_FOOD_BOWL_AUTO", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructFoodBowlAuto].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Bone Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Bone);
        // Bone stands alone between the bowl groups, with 500f and its own Constructed_Bone event.
        mission = new GenericMission(
            MissionType.Construct_Bone,
            new RawStringGVM(missionTitle),
            500f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Bone },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_BONE", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructBone].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // WaterBowlBasic Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_WaterBowlBasic);
        // Water bowls follow the food-bowl pattern but with different values (10f, 200f, 450f).
        // 10f is the smallest float passed anywhere in this method.
        mission = new GenericMission(
            MissionType.Construct_WaterBowlBasic,
            new RawStringGVM(missionTitle),
            10f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_WaterBowlBasic },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_WATER_BOWL_BASIC", missionAccomplished)
        );

        // The WaterBowlBasic unlock value read here is also the gate for Fill_Water_0 in
        // ConfigureWaterFills, so both become eligible under the same level condition.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructWaterBowlBasic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // WaterBowlMetallic Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_WaterBowlMetallic);
        mission = new GenericMission(
            MissionType.Construct_WaterBowlMetallic,
            new RawStringGVM(missionTitle),
            200f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_WaterBowlMetallic },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_WATER_BOWL_METALLIC", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructWaterBowlMetallic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // WaterBowlAuto Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_WaterBowlAuto);
        mission = new GenericMission(
            MissionType.Construct_WaterBowlAuto,
            new RawStringGVM(missionTitle),
            450f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_WaterBowlAuto },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_WATER_BOWL_AUTO", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructWaterBowlAuto].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // BedBasic Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_BedBasic);
        // The same BedBasic key gates Repair_Bed_0 later, which pairs owning the basic bed with
        // the first repair mission.
        mission = new GenericMission(
            MissionType.Construct_BedBasic,
            new RawStringGVM(missionTitle),
            15f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_BedBasic },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_BED_BASIC", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructBedBasic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // BedChic Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_BedChic);
        // The beds use a two-step line: basic at 15f, then chic at 250f.
        mission = new GenericMission(
            MissionType.Construct_BedChic,
            new RawStringGVM(missionTitle),
            250f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_BedChic },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_BED_CHIC", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructBedChic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Ball Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Ball);
        // Toy objects start here. Ball, Bear, Duck, Frog and Hedgehog each have their own event
        // and gate, and Bear's unlock value is reused as the entry gate for toy repairs.
        mission = new GenericMission(
            MissionType.Construct_Ball,
            new RawStringGVM(missionTitle),
            50f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Ball },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_BALL", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructBall].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Bear Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Bear);
        mission = new GenericMission(
            MissionType.Construct_Bear,
            new RawStringGVM(missionTitle),
            30f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Bear },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_BEAR", missionAccomplished)
        );

        // ConstructBear's ValueToUnlock is read again in ConfigureToyRepairs, so changing it
        // shifts both this purchase mission and Repair_Toy_0.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructBear].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Duck Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Duck);
        mission = new GenericMission(
            MissionType.Construct_Duck,
            new RawStringGVM(missionTitle),
            175f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Duck },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_DUCK", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructDuck].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Frog Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Frog);
        mission = new GenericMission(
            MissionType.Construct_Frog,
            new RawStringGVM(missionTitle),
            275f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Frog },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_FROG", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructFrog].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Hedgehog Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Hedgehog);
        mission = new GenericMission(
            MissionType.Construct_Hedgehog,
            new RawStringGVM(missionTitle),
            400f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Hedgehog },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_HEDGEHOG", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructHedgehog].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Grass0 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Grass0);
        // Decorations follow: four grass, two rock and three tree variants. Their achievement IDs
        // use an underscore before the digit (GRASS_0), while the enum names do not (Grass0).
        mission = new GenericMission(
            MissionType.Construct_Grass0,
            new RawStringGVM(missionTitle),
            110f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Grass0 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_GRASS_0", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructGrass0].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Grass1 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Grass1);
        mission = new GenericMission(
            MissionType.Construct_Grass1,
            new RawStringGVM(missionTitle),
            130f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Grass1 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_GRASS_1", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructGrass1].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Grass2 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Grass2);
        mission = new GenericMission(
            MissionType.Construct_Grass2,
            new RawStringGVM(missionTitle),
            210f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Grass2 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_GRASS_2", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructGrass2].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Grass3 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Grass3);
        mission = new GenericMission(
            MissionType.Construct_Grass3,
            new RawStringGVM(missionTitle),
            300f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Grass3 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_GRASS_3", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructGrass3].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Rock0 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Rock0);
        // Rock0 uses 75f, slightly below Tree0's 100f, so the decoration floats do not simply
        // climb in declaration order.
        mission = new GenericMission(
            MissionType.Construct_Rock0,
            new RawStringGVM(missionTitle),
            75f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Rock0 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_ROCK_0", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructRock0].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Rock1 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Rock1);
        mission = new GenericMission(
            MissionType.Construct_Rock1,
            new RawStringGVM(missionTitle),
            120f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Rock1 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_ROCK_1", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructRock1].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Tree0 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Tree0);
        // Tree line: 100f, 220f and 285f across the three variants.
        mission = new GenericMission(
            MissionType.Construct_Tree0,
            new RawStringGVM(missionTitle),
            100f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Tree0 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_TREE_0", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructTree0].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Tree1 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Tree1);
        mission = new GenericMission(
            MissionType.Construct_Tree1,
            new RawStringGVM(missionTitle),
            220f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Tree1 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_TREE_1", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructTree1].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Tree2 Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Tree2);
        mission = new GenericMission(
            MissionType.Construct_Tree2,
            new RawStringGVM(missionTitle),
            285f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Tree2 },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_TREE_2", missionAccomplished)
        );

        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructTree2].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // Hydrant Mission
        missionTitle = Strings.Get(StringsKeys.Mission_Buy) + " " + Strings.Get(StringsKeys.Object_Hydrant);
        // Hydrant passes 999f, the largest float in this method.
        mission = new GenericMission(
            MissionType.Construct_Hydrant,
            new RawStringGVM(missionTitle),
            999f,
            RewardType.XP,
            1,
            new MissionEventType[] { MissionEventType.Constructed_Hydrant },
            () => Callback("ACHIEVEMENT_ID_CONSTRUCT_HYDRANT", missionAccomplished)
        );

        // Last construct mission. Adding a new object means repeating this block with matching
        // MissionType, event, achievement ID and MenuItemType. A mismatch in any one of them still
        // compiles but links the wrong event or gate.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructHydrant].ValueToUnlock) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Five-tier fill chain in which every tier listens for the same Filled_Food event. Tier 0 is
    /// gated on the basic food bowl's unlock level and each later tier requires the one before it,
    /// giving integers of 1, 10, 25, 50 and 100 with floats stepping by 50.
    /// </summary>
    private static void ConfigureFoodFills(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        // Typed against the interface with a string value, so any of the string-producing classes
        // used in this file (StepStringGVM, RawStringGVM) can be assigned.
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM;

        // The raw localized Mission_MakeFoodFill text is passed without an added "{0}"
        // placeholder, unlike the pee and poo titles further down.
        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeFoodFill));

        // Tier 0 is the only food tier that uses the lambda form, so its completion unlocks its
        // achievement through Callback before notifying.
        mission = new GenericMission(
            MissionType.Fill_Food_0,
            GVM,
            50f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Filled_Food },
            () => Callback("ACHIEVEMENT_ID_FILL_FOOD_0", missionAccomplished)
        );

        // Uses the same ConstructFoodBowlBasic unlock value as the Construct_FoodBowlBasic
        // mission, so buying the bowl and filling it become available together.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructFoodBowlBasic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // A new StepStringGVM is built for each tier even though the text is identical, so no two
        // missions share one instance.
        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeFoodFill));
        // From tier 1 on, missionAccomplished is passed as-is, with the achievement ID as a
        // separate trailing argument rather than wrapped in Callback. The shape of the two
        // constructor calls differs even though they carry the same kind of data.
        mission = new GenericMission(
            MissionType.Fill_Food_1,
            GVM,
            100f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Filled_Food },
            missionAccomplished,
            "ACHIEVEMENT_ID_FILL_FOOD_1"
        );
        // Chained by MissionType value. Renumbering or renaming Fill_Food_0 means updating this
        // reference too, or the chain breaks silently.
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Fill_Food_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeFoodFill));
        mission = new GenericMission(
            MissionType.Fill_Food_2,
            GVM,
            150f,
            RewardType.Coin,
            25,
            new MissionEventType[] { MissionEventType.Filled_Food },
            missionAccomplished,
            "ACHIEVEMENT_ID_FILL_FOOD_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Fill_Food_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeFoodFill));
        // Tier 3 follows the same pattern: 200f and 50, and it requires Fill_Food_2.
        mission = new GenericMission(
            MissionType.Fill_Food_3,
            GVM,
            200f,
            RewardType.Coin,
            50,
            new MissionEventType[] { MissionEventType.Filled_Food },
            missionAccomplished,
            "ACHIEVEMENT_ID_FILL_FOOD_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Fill_Food_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeFoodFill));
        // Last food tier, with 250f and 100. No tier is registered after it, so nothing requires
        // Fill_Food_4.
        mission = new GenericMission(
            MissionType.Fill_Food_4,
            GVM,
            250f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Filled_Food },
            missionAccomplished,
            "ACHIEVEMENT_ID_FILL_FOOD_4"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Fill_Food_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Mirrors the food chain for Filled_Water with the same integers (1, 10, 25, 50, 100), but its
    /// floats step by 100 after tier 0 (50f, 100f, 200f, 300f, 400f).
    /// </summary>
    private static void ConfigureWaterFills(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeWaterFill));
        mission = new GenericMission(
            MissionType.Fill_Water_0,
            GVM,
            50f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Filled_Water },
            () => Callback("ACHIEVEMENT_ID_FILL_WATER_0", missionAccomplished)
        );
        // Entry gate is the basic water bowl's unlock value, the same one the
        // Construct_WaterBowlBasic mission uses.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructWaterBowlBasic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeWaterFill));
        // Second water tier with 100f and 10. Like the food chain, it switches to passing the
        // delegate directly with the ID as a trailing argument.
        mission = new GenericMission(
            MissionType.Fill_Water_1,
            GVM,
            100f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Filled_Water },
            missionAccomplished,
            "ACHIEVEMENT_ID_FILL_WATER_1"
        );
        // Every water tier after the first is gated only on its predecessor, never on the level
        // gate again. Once tier 0 is done the rest of the chain stays open under AnotherMissionsMD
        // alone.
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Fill_Water_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeWaterFill));
        mission = new GenericMission(
            MissionType.Fill_Water_2,
            GVM,
            200f,
            RewardType.Coin,
            25,
            new MissionEventType[] { MissionEventType.Filled_Water },
            missionAccomplished,
            "ACHIEVEMENT_ID_FILL_WATER_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Fill_Water_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeWaterFill));
        mission = new GenericMission(
            MissionType.Fill_Water_3,
            GVM,
            300f,
            RewardType.Coin,
            50,
            new MissionEventType[] { MissionEventType.Filled_Water },
            missionAccomplished,
            "ACHIEVEMENT_ID_FILL_WATER_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Fill_Water_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeWaterFill));
        // Final water tier at 400f and 100, requiring Fill_Water_3.
        mission = new GenericMission(
            MissionType.Fill_Water_4,
            GVM,
            400f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Filled_Water },
            missionAccomplished,
            "ACHIEVEMENT_ID_FILL_WATER_4"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Fill_Water_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Five-tier repair chain driven by Repaired_Bed. It is gated on the basic bed's unlock level,
    /// with floats doubling then rising by 200 (100f, 200f, 400f, 600f, 800f) and the same
    /// 1/10/25/50/100 integers as the fill chains.
    /// </summary>
    private static void ConfigureBedRepairs(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        // Here the variable is declared and first assigned on the same line, while the fill
        // helpers assign it separately. The behavior is identical.
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeBedRepair));
        mission = new GenericMission(
            MissionType.Repair_Bed_0,
            GVM,
            100f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Repaired_Bed },
            () => Callback("ACHIEVEMENT_ID_REPAIR_BED_0", missionAccomplished)
        );
        // Reads the ConstructBedBasic unlock value, the same gate as the Construct_BedBasic
        // purchase mission.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructBedBasic].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeBedRepair));
        mission = new GenericMission(
            MissionType.Repair_Bed_1,
            GVM,
            200f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Repaired_Bed },
            missionAccomplished,
            "ACHIEVEMENT_ID_REPAIR_BED_1"
        );
        // Tier 1 onward requires the previous repair tier to be accomplished.
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Repair_Bed_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeBedRepair));
        mission = new GenericMission(
            MissionType.Repair_Bed_2,
            GVM,
            400f,
            RewardType.Coin,
            25,
            new MissionEventType[] { MissionEventType.Repaired_Bed },
            missionAccomplished,
            "ACHIEVEMENT_ID_REPAIR_BED_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Repair_Bed_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeBedRepair));
        mission = new GenericMission(
            MissionType.Repair_Bed_3,
            GVM,
            600f,
            RewardType.Coin,
            50,
            new MissionEventType[] { MissionEventType.Repaired_Bed },
            missionAccomplished,
            "ACHIEVEMENT_ID_REPAIR_BED_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Repair_Bed_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeBedRepair));
        // Top bed tier at 800f and 100, requiring Repair_Bed_3.
        mission = new GenericMission(
            MissionType.Repair_Bed_4,
            GVM,
            800f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Repaired_Bed },
            missionAccomplished,
            "ACHIEVEMENT_ID_REPAIR_BED_4"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Repair_Bed_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Same five-tier chain shape for Repaired_Toy, with larger floats (150f, 300f, 600f, 800f,
    /// 1000f) and the same integer progression.
    /// </summary>
    private static void ConfigureToyRepairs(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeToyRepair));
        mission = new GenericMission(
            MissionType.Repair_Toy_0,
            GVM,
            150f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Repaired_Toy },
            () => Callback("ACHIEVEMENT_ID_REPAIR_TOY_0", missionAccomplished)
        );
        // The gate comes from the Bear's menu entry, so toy repairs open at the same level
        // condition as the Construct_Bear mission rather than that of any other toy.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.ConstructBear].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeToyRepair));
        mission = new GenericMission(
            MissionType.Repair_Toy_1,
            GVM,
            300f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Repaired_Toy },
            missionAccomplished,
            "ACHIEVEMENT_ID_REPAIR_TOY_1"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Repair_Toy_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeToyRepair));
        mission = new GenericMission(
            MissionType.Repair_Toy_2,
            GVM,
            600f,
            RewardType.Coin,
            25,
            new MissionEventType[] { MissionEventType.Repaired_Toy },
            missionAccomplished,
            "ACHIEVEMENT_ID_REPAIR_TOY_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Repair_Toy_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeToyRepair));
        mission = new GenericMission(
            MissionType.Repair_Toy_3,
            GVM,
            800f,
            RewardType.Coin,
            50,
            new MissionEventType[] { MissionEventType.Repaired_Toy },
            missionAccomplished,
            "ACHIEVEMENT_ID_REPAIR_TOY_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Repair_Toy_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_MakeToyRepair));
        // 1000f is the largest value in the toy chain. The integer 100 matches the final tier of
        // the fill and bed chains.
        mission = new GenericMission(
            MissionType.Repair_Toy_4,
            GVM,
            1000f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Repaired_Toy },
            missionAccomplished,
            "ACHIEVEMENT_ID_REPAIR_TOY_4"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Repair_Toy_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Two-step chain: Removed_WallObstacle completes the first mission, and only after it may
    /// Removed_Wall complete the second. Each step uses its own localized string key.
    /// </summary>
    private static void ConfigureWall(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;

        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_RemoveObstacle));
        // No Dependencies are set on this mission, so it has no level gate and is available under
        // GenericMission's own rules alone.
        mission = new GenericMission(
            MissionType.Remove_WallObstacle,
            GVM,
            20f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Removed_WallObstacle },
            () => Callback("ACHIEVEMENT_ID_REMOVE_WALL_OBSTACLE", missionAccomplished)
        );
        // Registered before Remove_Wall, which names it below as its prerequisite.
        _missionManager[mission.Id] = mission;

        // Mission_RemoveWall is a different string key from Mission_RemoveObstacle above, so the
        // two steps show different text.
        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_RemoveWall));
        mission = new GenericMission(
            MissionType.Remove_Wall,
            GVM,
            80f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Removed_Wall },
            () => Callback("ACHIEVEMENT_ID_REMOVE_WALL", missionAccomplished)
        );
        // Chained by MissionType value. Remove_Wall cannot complete until Remove_WallObstacle has
        // been accomplished.
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Remove_WallObstacle) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Five-tier cleaning chain driven by Collected_Pee. It has no level gate on tier 0, floats of
    /// 100f to 500f in steps of 100, and integers of 1, 10, 25, 50 and 100.
    /// </summary>
    private static void ConfigurePees(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;

        // The title is assembled as "<Mission_Clean text> {0} <Object_Pee text>", joined by single
        // spaces. The literal "{0}" is a composite-format slot left for StepStringGVM, and it is
        // the only title here built with an explicit slot.
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM =
            new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Pee));
        // Tier 0 carries no Dependencies, so pee cleaning is open from the start, unlike the fill
        // and repair chains.
        mission = new GenericMission(
            MissionType.Collect_Pee_0,
            GVM,
            100f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Collected_Pee },
            () => Callback("ACHIEVEMENT_ID_COLLECT_PEE_0", missionAccomplished)
        );
        _missionManager[mission.Id] = mission;

        // The same template is rebuilt for each tier, calling Strings.Get twice every time, so all
        // five titles share one wording but are separate instances.
        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Pee));
        // Tier 1 uses the direct-delegate form with a trailing achievement ID, matching the other
        // chains from their second tier on.
        mission = new GenericMission(
            MissionType.Collect_Pee_1,
            GVM,
            200f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Collected_Pee },
            missionAccomplished,
            "ACHIEVEMENT_ID_COLLECT_PEE_1"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Collect_Pee_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Pee));
        mission = new GenericMission(
            MissionType.Collect_Pee_2,
            GVM,
            300f,
            RewardType.Coin,
            25,
            new MissionEventType[] { MissionEventType.Collected_Pee },
            missionAccomplished,
            "ACHIEVEMENT_ID_COLLECT_PEE_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Collect_Pee_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Pee));
        mission = new GenericMission(
            MissionType.Collect_Pee_3,
            GVM,
            400f,
            RewardType.Coin,
            50,
            new MissionEventType[] { MissionEventType.Collected_Pee },
            missionAccomplished,
            "ACHIEVEMENT_ID_COLLECT_PEE_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Collect_Pee_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Pee));
        mission = new GenericMission(
            MissionType.Collect_Pee_4,
            GVM,
            500f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Collected_Pee },
            missionAccomplished,
            "ACHIEVEMENT_ID_COLLECT_PEE_4"
        );
        // Final pee tier at 500f and 100, requiring Collect_Pee_3.
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Collect_Pee_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Identical in structure to the pee chain, except for the event (Collected_Poo), the object
    /// string and the achievement IDs. The numbers are the same at every tier.
    /// </summary>
    private static void ConfigurePoos(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;

        // Same "{0}" template as the pee titles, with Object_Poo as the trailing word, for example
        // "<Mission_Clean text> {0} <Object_Poo text>".
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM =
            new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Poo));
        mission = new GenericMission(
            MissionType.Collect_Poo_0,
            GVM,
            100f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Collected_Poo },
            () => Callback("ACHIEVEMENT_ID_COLLECT_POO_0", missionAccomplished)
        );
        // Like Collect_Pee_0, this entry tier has no Dependencies.
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Poo));
        mission = new GenericMission(
            MissionType.Collect_Poo_1,
            GVM,
            200f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Collected_Poo },
            missionAccomplished,
            "ACHIEVEMENT_ID_COLLECT_POO_1"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Collect_Poo_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Poo));
        mission = new GenericMission(
            MissionType.Collect_Poo_2,
            GVM,
            300f,
            RewardType.Coin,
            25,
            new MissionEventType[] { MissionEventType.Collected_Poo },
            missionAccomplished,
            "ACHIEVEMENT_ID_COLLECT_POO_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Collect_Poo_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Poo));
        mission = new GenericMission(
            MissionType.Collect_Poo_3,
            GVM,
            400f,
            RewardType.Coin,
            50,
            new MissionEventType[] { MissionEventType.Collected_Poo },
            missionAccomplished,
            "ACHIEVEMENT_ID_COLLECT_POO_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Collect_Poo_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Clean) + " " + "{0}" + " " + Strings.Get(StringsKeys.Object_Poo));
        mission = new GenericMission(
            MissionType.Collect_Poo_4,
            GVM,
            500f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Collected_Poo },
            missionAccomplished,
            "ACHIEVEMENT_ID_COLLECT_POO_4"
        );
        // Final poo tier, requiring Collect_Poo_3.
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Collect_Poo_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Five-tier chain for Gave_Bath with steep floats (100f, 500f, 1000f, 1500f, 2000f). It is
    /// gated on the GiftSoap menu item and then chained tier by tier.
    /// </summary>
    private static void ConfigureBath(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;

        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Bath));
        mission = new GenericMission(
            MissionType.Give_Bath_0,
            GVM,
            100f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Gave_Bath },
            () => Callback("ACHIEVEMENT_ID_GIVE_BATH_0", missionAccomplished)
        );
        // Entry gate reads GiftSoap's ValueToUnlock, so baths open at the level that item becomes
        // available in the menu.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.GiftSoap].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Bath));
        mission = new GenericMission(
            MissionType.Give_Bath_1,
            GVM,
            500f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Gave_Bath },
            missionAccomplished,
            "ACHIEVEMENT_ID_GIVE_BATH_1"
        );
        // Requires Give_Bath_0. Tiers are chained by type value, so they can only be accomplished
        // in index order.
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Give_Bath_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Bath));
        mission = new GenericMission(
            MissionType.Give_Bath_2,
            GVM,
            1000f,
            RewardType.Coin,
            25,
            new MissionEventType[] { MissionEventType.Gave_Bath },
            missionAccomplished,
            "ACHIEVEMENT_ID_GIVE_BATH_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Give_Bath_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Bath));
        mission = new GenericMission(
            MissionType.Give_Bath_3,
            GVM,
            1500f,
            RewardType.Coin,
            50,
            new MissionEventType[] { MissionEventType.Gave_Bath },
            missionAccomplished,
            "ACHIEVEMENT_ID_GIVE_BATH_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Give_Bath_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Bath));
        // Top bath tier at 2000f and 100.
        mission = new GenericMission(
            MissionType.Give_Bath_4,
            GVM,
            2000f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Gave_Bath },
            missionAccomplished,
            "ACHIEVEMENT_ID_GIVE_BATH_4"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Give_Bath_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Five-tier chain for Gave_Remedy with floats from 500f to 2500f in steps of 500, the highest
    /// entry value of the fixed-tier chains.
    /// </summary>
    private static void ConfigureHeal(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;

        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Cure));
        mission = new GenericMission(
            MissionType.Give_Remedy_0,
            GVM,
            500f,
            RewardType.Coin,
            1,
            new MissionEventType[] { MissionEventType.Gave_Remedy },
            () => Callback("ACHIEVEMENT_ID_GIVE_REMEDY_0", missionAccomplished)
        );
        // The entry gate reads the GiftSoap unlock value, the same key the first bath mission
        // uses, so these two chains open under the same level condition.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.GiftSoap].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Cure));
        mission = new GenericMission(
            MissionType.Give_Remedy_1,
            GVM,
            1000f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Gave_Remedy },
            missionAccomplished,
            "ACHIEVEMENT_ID_GIVE_REMEDY_1"
        );
        // Tier 1 requires Give_Remedy_0. Later tiers each require their immediate predecessor.
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Give_Remedy_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Cure));
        mission = new GenericMission(
            MissionType.Give_Remedy_2,
            GVM,
            1500f,
            RewardType.Coin,
            25,
            new MissionEventType[] { MissionEventType.Gave_Remedy },
            missionAccomplished,
            "ACHIEVEMENT_ID_GIVE_REMEDY_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Give_Remedy_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Cure));
        mission = new GenericMission(
            MissionType.Give_Remedy_3,
            GVM,
            2000f,
            RewardType.Coin,
            50,
            new MissionEventType[] { MissionEventType.Gave_Remedy },
            missionAccomplished,
            "ACHIEVEMENT_ID_GIVE_REMEDY_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Give_Remedy_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_Cure));
        // Top remedy tier at 2500f and 100, requiring Give_Remedy_3.
        mission = new GenericMission(
            MissionType.Give_Remedy_4,
            GVM,
            2500f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Gave_Remedy },
            missionAccomplished,
            "ACHIEVEMENT_ID_GIVE_REMEDY_4"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Give_Remedy_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Fifteen-tier chain (indices 0 to 14) counting Picked_Coin events, the longest chain in this
    /// file. Integers rise from 10 to 10000 and floats from 100f to 3000f, and each tier after the
    /// first requires the one before it.
    /// </summary>
    private static void ConfigurePickCoins(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;

        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        // Unlike the other chains, even tier 0 uses the direct-delegate form with a trailing
        // achievement ID, so no coin mission goes through Callback.
        mission = new GenericMission(
            MissionType.Pick_Coins_0,
            GVM,
            100f,
            RewardType.Coin,
            10,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_0"
        );
        // Pick_Coins_0 has no Dependencies, so coin collecting is open from the start.
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_1,
            GVM,
            200f,
            RewardType.Coin,
            100,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_1"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_0) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_2,
            GVM,
            300f,
            RewardType.Coin,
            250,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_2"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_1) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_3,
            GVM,
            400f,
            RewardType.Coin,
            500,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_3"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_2) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_4,
            GVM,
            500f,
            RewardType.Coin,
            1000,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_4"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_3) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        // From tier 5 the integer grows by 500 per tier (1500, 2000, 2500 and so on up to 5000 at
        // tier 12), while the float grows by 100.
        mission = new GenericMission(
            MissionType.Pick_Coins_5,
            GVM,
            600f,
            RewardType.Coin,
            1500,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_5"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_4) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_6,
            GVM,
            700f,
            RewardType.Coin,
            2000,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_6"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_5) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_7,
            GVM,
            800f,
            RewardType.Coin,
            2500,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_7"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_6) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_8,
            GVM,
            900f,
            RewardType.Coin,
            3000,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_8"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_7) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_9,
            GVM,
            1000f,
            RewardType.Coin,
            3500,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_9"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_8) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_10,
            GVM,
            1250f,
            RewardType.Coin,
            4000,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_10"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_9) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_11,
            GVM,
            1500f,
            RewardType.Coin,
            4500,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_11"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_10) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        mission = new GenericMission(
            MissionType.Pick_Coins_12,
            GVM,
            2000f,
            RewardType.Coin,
            5000,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_12"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_11) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        // Tier 13 jumps to 7500 and 2500f, breaking the steady 500 step seen in the tiers before
        // it.
        mission = new GenericMission(
            MissionType.Pick_Coins_13,
            GVM,
            2500f,
            RewardType.Coin,
            7500,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_13"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_12) };
        _missionManager[mission.Id] = mission;

        GVM = new StepStringGVM(Strings.Get(StringsKeys.Mission_PickCoins));
        // The last tier has 10000 and 3000f. Extending the chain means adding Pick_Coins_15 with
        // AnotherMissionsMD(Pick_Coins_14) and a matching achievement ID.
        mission = new GenericMission(
            MissionType.Pick_Coins_14,
            GVM,
            3000f,
            RewardType.Coin,
            10000,
            new MissionEventType[] { MissionEventType.Picked_Coin },
            missionAccomplished,
            "ACHIEVEMENT_ID_PICK_COINS_14"
        );
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Pick_Coins_13) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Five TrainMission tiers for the sit command at 10, 25, 50, 75 and 100 percent. Every tier
    /// uses the lambda form, so each one unlocks its achievement through Callback, and tier 0 is
    /// gated on the TrainingSit menu unlock value.
    /// </summary>
    private static void ConfigureSitMissions(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM;
        // TrainType is passed to every tier, so all five missions refer to the same command.
        TrainType type = TrainType.Sit;
        // Both strings are resolved once and reused in all five titles, so each tier shows the
        // same localized words with a different percentage.
        string missionTitle = Strings.Get(StringsKeys.Mission_Train);
        string commandTitle = Strings.Get(StringsKeys.Command_Sit);
        // This one array instance is handed to all five TrainMission constructors. Any code that
        // later mutates the array would change the events of every sit tier at once.
        MissionEventType[] events = new MissionEventType[] { MissionEventType.Trained_Sit };

        // FristLevel Mission
        float percentage = 10f;
        // The float concatenates through its default string conversion. 10f becomes "10", giving
        // "<Mission_Train text> 10% <Command_Sit text>". A non-integral percentage such as 12.5f
        // would render with the current culture's decimal separator.
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        // Here the same percentage float takes the position where GenericMission receives its
        // integer, and 50f is the float passed with RewardType.XP.
        mission = new TrainMission(MissionType.Train_Sit_0, GVM, type, 50f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_SIT_0", missionAccomplished));
        // Only the first training tier is level-gated. The following tiers depend on the previous
        // tier alone.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.TrainingSit].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // SecondLevel Mission
        percentage = 25f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_Sit_1, GVM, type, 100f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_SIT_1", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_Sit_0) };
        _missionManager[mission.Id] = mission;

        // ThirdLevel Mission
        percentage = 50f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_Sit_2, GVM, type, 150f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_SIT_2", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_Sit_1) };
        _missionManager[mission.Id] = mission;

        // FourthLevel Mission
        percentage = 75f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_Sit_3, GVM, type, 200f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_SIT_3", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_Sit_2) };
        _missionManager[mission.Id] = mission;

        // FifthLevel Mission
        percentage = 100f;
        // 100f is the last step. Both the title and the TrainMission argument read this value, for
        // example "<Mission_Train text> 100% <Command_Sit text>".
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        // Top sit tier, 250f, linked to the ACHIEVEMENT_ID_TRAIN_SIT_4 achievement through
        // Callback.
        mission = new TrainMission(MissionType.Train_Sit_4, GVM, type, 250f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_SIT_4", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_Sit_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Same five-tier percentage ladder as the sit missions, but for LayDown, with the floats 100f,
    /// 175f, 250f, 375f and 450f.
    /// </summary>
    private static void ConfigureLayDownMissions(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM;
        TrainType type = TrainType.LayDown;
        string missionTitle = Strings.Get(StringsKeys.Mission_Train);
        string commandTitle = Strings.Get(StringsKeys.Command_LayDown);
        // Shared by all five lay-down tiers, as in the sit helper.
        MissionEventType[] events = new MissionEventType[] { MissionEventType.Trained_LayDown };

        // FristLevel Mission
        float percentage = 10f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_LayDown_0, GVM, type, 100f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_LAY_DOWN_0", missionAccomplished));
        // Gated on TrainingLayDown's unlock value rather than TrainingSit's, so this ladder does
        // not require any sit tier to be completed.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.TrainingLayDown].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // SecondLevel Mission
        percentage = 25f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_LayDown_1, GVM, type, 175f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_LAY_DOWN_1", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_LayDown_0) };
        _missionManager[mission.Id] = mission;

        // ThirdLevel Mission
        percentage = 50f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_LayDown_2, GVM, type, 250f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_LAY_DOWN_2", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_LayDown_1) };
        _missionManager[mission.Id] = mission;

        // FourthLevel Mission
        percentage = 75f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_LayDown_3, GVM, type, 375f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_LAY_DOWN_3", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_LayDown_2) };
        _missionManager[mission.Id] = mission;

        // FifthLevel Mission
        percentage = 100f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        // Top lay-down tier at 100 percent with 450f.
        mission = new TrainMission(MissionType.Train_LayDown_4, GVM, type, 450f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_LAY_DOWN_4", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_LayDown_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// PlayDead ladder with floats rising by 100 per tier (100f to 500f), gated on the
    /// TrainingPlayDead unlock value.
    /// </summary>
    private static void ConfigurePlayDeadMissions(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM;
        TrainType type = TrainType.PlayDead;
        string missionTitle = Strings.Get(StringsKeys.Mission_Train);
        string commandTitle = Strings.Get(StringsKeys.Command_PlayDead);
        MissionEventType[] events = new MissionEventType[] { MissionEventType.Trained_PlayDead };

        // FristLevel Mission
        float percentage = 10f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_PlayDead_0, GVM, type, 100f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_PLAY_DEAD_0", missionAccomplished));
        // The entry gate is independent of the other training ladders, so play-dead progress never
        // waits on sit or lay-down missions.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.TrainingPlayDead].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // SecondLevel Mission
        percentage = 25f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_PlayDead_1, GVM, type, 200f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_PLAY_DEAD_1", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_PlayDead_0) };
        _missionManager[mission.Id] = mission;

        // ThirdLevel Mission
        percentage = 50f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_PlayDead_2, GVM, type, 300f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_PLAY_DEAD_2", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_PlayDead_1) };
        _missionManager[mission.Id] = mission;

        // FourthLevel Mission
        percentage = 75f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_PlayDead_3, GVM, type, 400f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_PLAY_DEAD_3", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_PlayDead_2) };
        _missionManager[mission.Id] = mission;

        // FifthLevel Mission
        percentage = 100f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        // Top play-dead tier at 100 percent with 500f.
        mission = new TrainMission(MissionType.Train_PlayDead_4, GVM, type, 500f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_PLAY_DEAD_4", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_PlayDead_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// GiveFive ladder with the steepest training floats (100f, 300f, 500f, 700f, 900f), gated on
    /// the TrainingGiveFive unlock value.
    /// </summary>
    private static void ConfigureGiveFiveMissions(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        IGetValueMission<MissionType, MissionEventType, RewardType, string> GVM;
        TrainType type = TrainType.GiveFive;
        string missionTitle = Strings.Get(StringsKeys.Mission_Train);
        string commandTitle = Strings.Get(StringsKeys.Command_GiveFive);
        MissionEventType[] events = new MissionEventType[] { MissionEventType.Trained_GiveFive };

        // FristLevel Mission
        float percentage = 10f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_GiveFive_0, GVM, type, 100f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_GIVE_FIVE_0", missionAccomplished));
        // Reads TrainingGiveFive from MenuItemConfig, matching the menu's own unlock for that
        // command.
        mission.Dependencies = new IMissionDependency[] { new MaxPetLevelMD(Constants.MenuItemConfig[MenuItemType.TrainingGiveFive].ValueToUnlock) };
        _missionManager[mission.Id] = mission;

        // SecondLevel Mission
        percentage = 25f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_GiveFive_1, GVM, type, 300f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_GIVE_FIVE_1", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_GiveFive_0) };
        _missionManager[mission.Id] = mission;

        // ThirdLevel Mission
        percentage = 50f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_GiveFive_2, GVM, type, 500f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_GIVE_FIVE_2", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_GiveFive_1) };
        _missionManager[mission.Id] = mission;

        // FourthLevel Mission
        percentage = 75f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        mission = new TrainMission(MissionType.Train_GiveFive_3, GVM, type, 700f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_GIVE_FIVE_3", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_GiveFive_2) };
        _missionManager[mission.Id] = mission;

        // FifthLevel Mission
        percentage = 100f;
        GVM = new RawStringGVM(missionTitle + " " + percentage + "% " + commandTitle);
        // Top give-five tier at 100 percent, 900f, requiring Train_GiveFive_3.
        mission = new TrainMission(MissionType.Train_GiveFive_4, GVM, type, 900f, RewardType.XP, percentage, events, () => Callback("ACHIEVEMENT_ID_TRAIN_GIVE_FIVE_4", missionAccomplished));
        mission.Dependencies = new IMissionDependency[] { new AnotherMissionsMD(MissionType.Train_GiveFive_3) };
        _missionManager[mission.Id] = mission;
    }

    /// <summary>
    /// Creates one ReachLevelMission per pet level from 33 up to Constants.MaxPetLevel, deriving
    /// each Id arithmetically instead of from a named MissionType member. These missions get no
    /// Dependencies and no achievement.
    /// </summary>
    private static void ConfigureReachLevel(MissionManager<MissionType, MissionEventType, RewardType> _missionManager, System.Action missionAccomplished)
    {
        IMission<MissionType, MissionEventType, RewardType> mission;
        // One value is used for every level, so each reach-level mission is built with 999f and
        // RewardType.Coin whatever its level.
        float coins = 999f;

        // The bounds are inclusive at both ends. With MaxPetLevel at 35 the loop builds levels 33,
        // 34 and 35, and if MaxPetLevel is below 33 no reach-level missions are registered.
        for (int i = 33; i <= Constants.MaxPetLevel; i++)
        {
            // (MissionType)1000 + i is enum-plus-int arithmetic: for i = 40 the Id is the
            // MissionType whose underlying value is 1040. Named MissionType members must stay
            // clear of values 1033 up to 1000 + MaxPetLevel, or they would share a key with these
            // missions. The title is the literal "Level " + i (e.g., "Level 40") and is not
            // localized through Strings.
            mission = new ReachLevelMission((MissionType)1000 + i, "Level " + i, coins, RewardType.Coin, i, missionAccomplished);
            // Each level's mission is stored under its computed Id, so levels never collide with
            // one another within the loop.
            _missionManager[mission.Id] = mission;
        }
    }
}
