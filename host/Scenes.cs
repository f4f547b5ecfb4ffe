/*
 * Builds the two scenes as lists of text entries, one per object, and hands each finished list to
 * a new SceneBuilder. Intro and GamePlay each start from a fixed list literal and then append
 * entries produced by loops over name arrays. Because of this, one array can feed both a script's
 * field, which names other objects, and the entries that create those objects. Item turns one menu
 * row into its group of entries. Each entry is a slash-separated object path followed by
 * space-separated tokens, and this class only assembles the strings.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
    /// <summary>
    /// The two scenes, as tables of what the scripts look up: names, tags, components, inspector fields and
    /// the handler each UI control calls. Sounds, the popup and the prefabs built with Intro persist.
    /// </summary>
    internal static class Scenes
    {
        /// <summary>
        /// Ends in "_key=", so appending a key completes that field; "btn_NewGame/lbl " + Label +
        /// "Button_NewGame" gives the new-game label the key Button_NewGame.
        /// </summary>
        private const string Label = "SpriteText AutoSetString _systemLanguages= _characterSizes= _key=";

        /// <summary>
        /// Feeds GamePlay twice: once as the comma list in the attribute script's _scrollItems, and
        /// once as one list item per name. Each row's button handler is the name plus "Event", so
        /// Cleaning calls CleaningEvent.
        /// </summary>
        private static readonly string[] Attributes = { "Cleaning", "Fun", "Health", "Hunger", "Obedience", "Pee", "Poo", "Sleepiness", "Thirst", "VitalForce" };

        /// <summary>
        /// Each name becomes one construct menu row. GamePlay rewrites Food to FoodBowl and Water
        /// to WaterBowl for the item type and key only, so FoodMetallic gets
        /// ConstructFoodBowlMetallic and Object_FoodBowlMetallic but keeps the handler
        /// FoodMetallicButton.
        /// </summary>
        private static readonly string[] Constructs =
        {
            "FoodBasic", "WaterBasic", "BedBasic", "Bear", "Ball", "Rock0", "Tree0", "Grass0", "Rock1", "Grass1", "FoodMetallic", "Bone", "Duck",
            "WaterMetallic", "Grass2", "Tree1", "BedChic", "Frog", "Tree2", "Grass3", "FoodAuto", "Hedgehog", "WaterAuto", "Hydrant"
        };

        /// <summary>
        /// Each name becomes a looping sound object at Sounds/&lt;name&gt;_FX whose clip has the
        /// same name, such as Sounds/Bath_FX with clip=Bath.
        /// </summary>
        private static readonly string[] Loops = { "Bath", "Drink", "Jump", "Pee", "Sick", "Sleep", "Eat", "Clean" };

        /// <summary>
        /// Each name becomes a one-shot sound at Sounds/&lt;name&gt;_FX. A name here and in Loops
        /// would give two entries for the same path.
        /// </summary>
        private static readonly string[] Singles =
        {
            "Poo", "Fill", "Cash", "JumpCoin", "Error", "Button", "Star", "Frog", "Hedgehog", "Ball", "Duck", "Bear", "WrongFeedback", "CorrectFeedback",
            "ConstructEndDrag", "ConstructSelectObject", "ConstructStartDrag"
        };

        /// <summary>
        /// Assembles the intro scene's entries: camera, manager, the two start buttons, the sound
        /// objects, the popup and the GamePrefabs holder.
        /// </summary>
        public static void Intro()
        {
            // The fixed entries come first; the sound and popup-button entries from the loops
            // below are appended after them.
            var lines = new List<string>
            {
                "MainCamera #MainCamera Camera @0,0,-500",
                "UIManager UIManager",
                "Intro IntroScript",
                "btn_NewGame UIButton >Intro.NewGame",
                "btn_NewGame/lbl " + Label + "Button_NewGame",
                "btn_Continue UIButton >Intro.Continue",
                "btn_Continue/lbl SpriteText",
                "Sounds Persistent",
                "Sounds/Music AudioSource",
                "Sounds/LevelUp_FX AudioSource clip=LevelUp SuperSingleFX",
                "Sounds/Fly_FX AudioSource RandomSingleFX _clips=Fly",
                "Sounds/Talk_FX AudioSource RandomSingleFX _clips=Talk",
                "Popup/Script PopupScript _credits=Popup/Credits",
                "Popup/TitleLabel SpriteText",
                "Popup/ContentLabel SpriteText",
                "Popup/PopupCamera Camera",
                "Popup/BlackBackground PackedSprite",
                "Popup/Credits Credits _lbl_Content=Popup/Credits/lbl !",
                "Popup/Credits/lbl SpriteText",
                "GamePrefabs GamePrefabs _bedBasicPrefab=$BedBasic _bedChicPrefab=$BedChic _peePrefab=$Pee _pooPrefab=$Poo _bonePrefab=$Bone _gravestonePrefab=$Gravestone"
                    + " _foxspPrefab=$Foxsp _pugPrefab=$Pug _puldoPrefab=$Puldo _yorkPrefab=$York _pawPrefab=$Paw _xpPrefab=$Xp _fixEffectPrefab=$FixEffect"
                    + " _desireEffectPrefab=$DesireEffect _flyEffectPrefab=$FlyEffect _fx_DustPrefab=$fx_Dust"
                    + string.Concat(new[] { "Bubble", "Water", "Sick", "Food", "Sleep", "Level", "Clean" }.Select(f => " _fx_" + f + "=$fx_" + f))
                    + string.Concat(new[] { "Basic", "Metallic", "Auto" }.Select(k => " _water" + k + "Prefab=$Water" + k + " _food" + k + "Prefab=$Food" + k))
                    + string.Concat(new[] { "Ball", "Hedgehog", "Duck", "Frog", "Bear", "Rock0", "Rock1", "Rock2", "Grass0", "Grass1", "Grass2", "Grass3", "Grass4", "Tree0", "Tree1", "Tree2", "Hydrant" }
                        .Select(p => " _" + char.ToLower(p[0]) + p.Substring(1) + "Prefab=$" + p)),
            };
            // For example, Pee yields "Sounds/Pee_FX AudioSource clip=Pee loop=true
            // MultipleLoopFX".
            lines.AddRange(Loops.Select(s => "Sounds/" + s + "_FX AudioSource clip=" + s + " loop=true MultipleLoopFX"));
            // For example, Cash yields "Sounds/Cash_FX AudioSource clip=Cash SingleFX".
            lines.AddRange(Singles.Select(s => "Sounds/" + s + "_FX AudioSource clip=" + s + " SingleFX"));
            // Each side adds a button and its label, wired to a handler named after the side;
            // Center calls Popup/Script.CenterClick.
            foreach (var side in new[] { "Left", "Center", "Right" })
            {
                lines.Add("Popup/" + side + "Button UIButton >Popup/Script." + side + "Click");
                lines.Add("Popup/" + side + "Button/lbl SpriteText");
            }
            // The builder receives the whole list only once every entry has been appended.
            new SceneBuilder(null).Build(lines);
        }

        /// <summary>
        /// Assembles the gameplay scene. Fixed entries are built with path prefixes, and loops then
        /// add the repeated rows: the menu buttons, the attribute, construct, gift, training and
        /// shop rows, the pet heads, the options buttons, the coin packs and the ranking tabs.
        /// </summary>
        public static void GamePlay()
        {
            // Prefixes that keep every left-menu and right-menu path under its panel manager;
            // attribute expands to "pm_Left/p_Attribute/".
            const string left = "pm_Left/", right = "pm_Right/";
            const string attribute = left + "p_Attribute/", construct = left + "p_Construct/", edit = left + "p_Edit/sl_Scroll/", gift = left + "p_Gift/";
            const string training = left + "p_Training/", feedback = left + "p_Feedback/", shop = left + "p_PetShop/", options = right + "p_Options/";
            // Prefixes for the popups; buy and free sit under PopupPaws/pm_Coins, the tab targets
            // named in the two UIPanelTab entries.
            const string buy = "PopupPaws/pm_Coins/BuyCoins/", free = "PopupPaws/pm_Coins/FreeCoins/", text = "PopupText/ps_Panel/";
            // Several script fields here name objects that only the loops below create. For
            // example, the attribute _scrollItems list points at the li_ rows added for each
            // attribute, and the training list points at li_Sit and its siblings.
            var lines = new List<string>
            {
                "MainCamera #MainCamera Camera @0,0,-500",
                "UIManager UIManager",
                "GameLogic GameLogic",
                "Grid Grid TempSprite factor=1 _columnPrefab=$Column",
                "TipToInsert PackedSprite",
                "MoveIcon MoveIcon",
                "Finger Finger",
                "Finger/Sprite PackedSprite Animation clips=Finger*",
                "LevelUpEffect LevelUpEffect Animation clips=LevelUp:AnimationEnd",
                "LevelUpEffect/Head PackedSprite anims=Fox,Pug,Poodle,York",
                "PawTarget @355,240",
                "Paws @355,-220",
                "Paws/ps_Support/lbl SpriteText",
                "HUD HUDScript",
                "HUD/btn_MorePaws UIButton >HUD.MorePawsEvent @380,-220",
                "Menu/Panels PanelsScript",
                "pm_Left UIPanelManager",
                left + "p_NotPanel UIPanel",
                left + "p_Attribute UIPanel",
                attribute + "Script AttributeScript _scrollItems=" + string.Join(",", Attributes.Select(a => attribute + "sl_Scroll/li_" + a)),
                attribute + "ps_Title/lbl SpriteText",
                attribute + "sl_Scroll UIScrollList",
                left + "p_Construct UIPanel",
                construct + "Script ConstructScript",
                construct + "sl_Scroll UIScrollList",
                left + "p_Edit UIPanel",
                left + "p_Edit/Script EditScript",
                left + "p_Edit/sl_Scroll UIScrollList",
                edit + "li_Move UIListItemContainer",
                edit + "li_Move/btn_Panel UIButton >GameLogic.MoveEvent",
                edit + "li_Remove UIListItemContainer",
                edit + "li_Remove/btn_Panel UIButton >pm_Left/p_Edit/Script.DeleteEvent",
                edit + "li_Remove/btn_Panel/ps_Price PackedSprite",
                edit + "li_Remove/btn_Panel/ps_Price/lbl SpriteText",
                left + "p_Gift UIPanel",
                gift + "Script GiftScript",
                gift + "sl_Scroll UIScrollList",
                left + "p_Mission UIPanel",
                left + "p_Mission/Script MissionsScript _missionItemPrefab=$MissionItem _lbl_Title=pm_Left/p_Mission/ps_Title/lbl",
                left + "p_Mission/ps_Title/lbl SpriteText",
                left + "p_Mission/sl_Scroll UIScrollList",
                left + "p_PetShop UIPanel",
                shop + "Script PetShopScript",
                shop + "sl_Scroll UIScrollList",
                left + "p_Training UIPanel",
                training + "Script TrainingScript _scrollItems=" + string.Join(",", new[] { "Obedience", "Sit", "LayDown", "PlayDead", "GiveFive", "Pet" }.Select(t => training + "sl_Scroll/li_" + t)),
                training + "sl_Scroll UIScrollList",
                training + "sl_Scroll/li_Pet UIListItemContainer",
                training + "sl_Scroll/li_Pet/btn UIButton >GameLogic.PetEvent",
                left + "p_Feedback UIPanel",
                feedback + "Script FeedbackScript _ps_Before=" + feedback + "ps_Before _ps_After=" + feedback + "ps_After _lbl_CorrectPrice=" + feedback + "sl_Scroll/li_Correct/btn/ps_Price/lbl",
                feedback + "ps_Before PackedSprite anims=givePaw,layDown,dead,sit",
                feedback + "ps_After PackedSprite anims=givePaw,layDown,dead,sit",
                feedback + "sl_Scroll UIScrollList",
                feedback + "sl_Scroll/li_Correct UIListItemContainer",
                feedback + "sl_Scroll/li_Correct/btn UIButton >" + feedback + "Script.CorrectEvent",
                feedback + "sl_Scroll/li_Correct/btn/ps_Price/lbl SpriteText",
                feedback + "sl_Scroll/li_Wrong UIListItemContainer",
                feedback + "sl_Scroll/li_Wrong/btn UIButton >" + feedback + "Script.WrongEvent",
                "pm_Right UIPanelManager",
                right + "p_Pets UIPanel",
                right + "p_Pets/Script PetsScript",
                right + "p_Pets/btn_Options UIButton >pm_Right/p_Pets/Script.OptionsEvent",
                right + "p_Options UIPanel",
                options + "Script OptionsScript _btn_Achievements=" + options + "btn_Achievements",
                options + "ps_Bg/stb_Mute UIStateToggleBtn Animation states=on,off clips=Toggle >" + options + "Script.MuteEvent",
                options + "ps_Bg/stb_Notification UIStateToggleBtn Animation states=on,off clips=Toggle >" + options + "Script.NotificationEvent",
                "PopupPaws/Script PopupPawsScript _btn_BuyCoins=PopupPaws/tab_BuyCoins _btn_FreeCoins=PopupPaws/tab_FreeCoins",
                "PopupPaws/PopupPawsCamera Camera",
                "PopupPaws/BlackBackground PackedSprite",
                "PopupPaws/btn_Close UIButton >PopupPaws/Script.CloseEvent",
                "PopupPaws/pm_Coins UIPanelManager",
                "PopupPaws/pm_Coins/BuyCoins UIPanel",
                buy + "Script BuyPawsScript",
                buy + "ps_Panel/sl_Scroll UIScrollList",
                "PopupPaws/pm_Coins/FreeCoins UIPanel",
                free + "sl_Scroll UIScrollList",
                free + "Script FreeCoinsScript _scroll=" + free + "sl_Scroll _freeCoinsItemPrefab=$FreeCoinsItem",
                "PopupPaws/tab_BuyCoins UIPanelTab panelManager=PopupPaws/pm_Coins panel=PopupPaws/pm_Coins/BuyCoins",
                "PopupPaws/tab_FreeCoins UIPanelTab panelManager=PopupPaws/pm_Coins panel=PopupPaws/pm_Coins/FreeCoins",
                "PopupPetName/Script PopupPetNameScript _foxspAnimPrefab=$FoxspAnim _pugAnimPrefab=$PugAnim _puldoAnimPrefab=$PuldoAnim _yorkAnimPrefab=$YorkAnim",
                "PopupPetName/ps_Panel/tf_PetName UITextField",
                "PopupPetName/ps_Panel/PlaceToPet",
                "PopupPetName/ps_Panel/btn_Ok UIButton >PopupPetName/Script.OkEvent",
                "PopupPetName/ps_Panel/btn_Back UIButton >PopupPetName/Script.BackEvent",
                "PopupPetName/PopupPetNameCamera Camera",
                "PopupPetName/BlackBackground PackedSprite",
                "PopupText/Script PopupTextScript _camera=PopupText/PopupTextCamera _fieldText=" + text + "tf_Text _titleText=" + text + "lbl_Title _positiveText=" + text + "btn_Ok/lbl"
                    + " _negativeText=" + text + "btn_Back/lbl _icon=" + text + "ps_Icon",
                "PopupText/PopupTextCamera Camera",
                "PopupText/BlackBackground PackedSprite",
                text + "tf_Text UITextField",
                text + "lbl_Title SpriteText",
                text + "ps_Icon PackedSprite anims=joystick",
                text + "btn_Ok UIButton >PopupText/Script.OkEvent",
                text + "btn_Ok/lbl SpriteText",
                text + "btn_Back UIButton >PopupText/Script.BackEvent",
                text + "btn_Back/lbl SpriteText",
                "Ranking/Script RankingScript _camera=Ranking/RankingCamera _scroll=Ranking/sl_Scroll _rankingItemPrefab=$RankingItem _self_pb_Missions=Ranking/Self/pb_Missions"
                    + string.Concat(new[] { "Position", "Name", "York", "Pug", "Poodle", "Fox", "Score" }.Select(l => " _self_lbl_" + l + "=Ranking/Self/lbl_" + l)),
                "Ranking/RankingCamera Camera",
                "Ranking/BlackBackground PackedSprite",
                "Ranking/sl_Scroll UIScrollList",
                "Ranking/Self/pb_Missions UIProgressBar",
                "Ranking/btn_Google UIButton >Ranking/Script.OpenGoogleEvent",
                "Ranking/btn_Close UIButton >Ranking/Script.CloseEvent",
            };
            // "Edit:Construct" names the button bn_Edit but calls OpenConstruct. An entry without
            // a colon uses the same word twice, because Last() of a one-part split is its first
            // part.
            string[] menu = { "Attribute", "Edit:Construct", "Gift", "Mission", "PetShop", "Training" };
            for (int i = 0; i < menu.Length; i++)
            {
                var names = menu[i].Split(':');
                // Buttons stack downward by 55 units from y 200; the sixth (i = 5) lands at
                // -355,-75.
                lines.Add("Menu/bn_" + names[0] + " UIRadioBtn >Menu/Panels.Open" + names.Last() + " @-355," + (200 - 55 * i));
                lines.Add("Menu/bn_" + names[0] + "/ps_Alert PackedSprite");
            }
            // Every attribute row has the same four entries, and its panel button calls the
            // attribute's own handler on the attribute script.
            foreach (var a in Attributes)
            {
                lines.Add(attribute + "sl_Scroll/li_" + a + " UIListItemContainer");
                lines.Add(attribute + "sl_Scroll/li_" + a + "/ps_Panel UIButton FrozenResizeButton >" + attribute + "Script." + a + "Event");
                lines.Add(attribute + "sl_Scroll/li_" + a + "/ps_Panel/pb_Bar UIProgressBar");
                lines.Add(attribute + "sl_Scroll/li_" + a + "/ps_Panel/ps_Icon PackedSprite anims=locked");
            }
            foreach (var c in Constructs)
            {
                // Only the type and key get the Bowl form; the row path and handler keep the raw
                // name c.
                var type = c.Replace("Food", "FoodBowl").Replace("Water", "WaterBowl");
                lines.AddRange(Item(construct + "sl_Scroll/li_" + c, "li_Construct", "Construct" + type, construct + "Script." + c + "Button", "Object_" + type));
            }
            // Repair and Fill get matching rows, and both buttons call GameLogic.FillEvent.
            foreach (var fix in new[] { "Repair", "Fill" })
            {
                lines.Add(edit + "li_" + fix + " UIListItemContainer");
                lines.Add(edit + "li_" + fix + "/btn_Panel UIButton >GameLogic.FillEvent");
                lines.Add(edit + "li_" + fix + "/btn_Panel/pb UIProgressBar");
            }
            // Each group string is name:tag:items. The group row and its items share the tag, so
            // li_Soap is tagged li_Hygiene with type GiftSoap, handler SoapEvent and key
            // Object_Soap.
            foreach (var g in new[] { "Cleaning:li_Hygiene:Soap,Shampoo,ShampooPro", "Health:li_Health:Vitamin,Pill,Antibiotic", "VitalForce:li_VitalForce:" }.Select(s => s.Split(':')))
            {
                lines.Add(gift + "sl_Scroll/li_" + g[0] + " #" + g[1] + " UIListItemContainer");
                lines.Add(gift + "sl_Scroll/li_" + g[0] + "/Adjust/ps_Panel/pb_Bar UIProgressBar");
                lines.Add(gift + "sl_Scroll/li_" + g[0] + "/Adjust/ps_Panel/ps_Icon PackedSprite anims=locked");
                // VitalForce has an empty item part; splitting it yields one empty string, which
                // the length filter drops, so that group adds no item rows.
                foreach (var item in g[2].Split(',').Where(s => s.Length > 0))
                {
                    lines.AddRange(Item(gift + "sl_Scroll/li_" + item, g[1], "Gift" + item, gift + "Script." + item + "Event", "Object_" + item));
                }
            }
            // The elixir row carries the VitalForce tag but is built by hand: a plain button with
            // a label and price label, without the MenuItem fields Item adds.
            lines.Add(gift + "sl_Scroll/li_Elixir #li_VitalForce UIListItemContainer");
            lines.Add(gift + "sl_Scroll/li_Elixir/btn UIButton >" + gift + "Script.ElixirEvent");
            lines.Add(gift + "sl_Scroll/li_Elixir/btn/lbl SpriteText");
            lines.Add(gift + "sl_Scroll/li_Elixir/btn/ps_Price/lbl SpriteText");
            // The part before the colon names the row, type and key; the part after names the
            // GameLogic handler, so GiveFive calls GiveMeFiveEvent. The rows are untagged and
            // unpriced, giving five entries each, plus the progress bar added below.
            foreach (var t in new[] { "Sit:Sit", "LayDown:LayDown", "PlayDead:PlayDead", "GiveFive:GiveMeFive" }.Select(s => s.Split(':')))
            {
                lines.AddRange(Item(training + "sl_Scroll/li_" + t[0], null, "Training" + t[0], "GameLogic." + t[1] + "Event", "Command_" + t[0], false));
                lines.Add(training + "sl_Scroll/li_" + t[0] + "/btn/pb_Bar UIProgressBar");
            }
            // The Obedience row follows the layout of the attribute rows, with its bar and lock
            // icon under Adjust/ps_Panel, and has no button of its own.
            lines.Add(training + "sl_Scroll/li_Obedience UIListItemContainer");
            lines.Add(training + "sl_Scroll/li_Obedience/Adjust/ps_Panel/pb_Bar UIProgressBar");
            lines.Add(training + "sl_Scroll/li_Obedience/Adjust/ps_Panel/ps_Icon PackedSprite anims=locked");
            // Each pet's row calls a GameLogic handler named by the second part, such as NewFoxsp
            // for Fox, with no Event suffix.
            foreach (var pet in new[] { "Fox:NewFoxsp", "Poodle:NewPuldo", "Pug:NewPug", "York:NewYork" }.Select(s => s.Split(':')))
            {
                lines.Add(shop + "sl_Scroll/li_" + pet[0] + " #li_PetShop UIListItemContainer");
                lines.Add(shop + "sl_Scroll/li_" + pet[0] + "/btn_Panel UIButton >GameLogic." + pet[1]);
                lines.Add(shop + "sl_Scroll/li_" + pet[0] + "/btn_Panel/ps_Price PackedSprite");
                lines.Add(shop + "sl_Scroll/li_" + pet[0] + "/btn_Panel/ps_Price/lbl SpriteText");
            }
            // Expands to twelve names, three moods for each pet in order:
            // fox_sad,fox_normal,fox_happy,pug_sad and so on up to york_happy.
            string heads = "fox,pug,puldo,york".Split(',').SelectMany(p => new[] { p + "_sad", p + "_normal", p + "_happy" }).Aggregate((a, b) => a + "," + b);
            // Four head slots stacked at x 355, starting at y -45 and going down 40 per slot: -45,
            // -85, -125, -165.
            for (int i = 0; i < 4; i++)
            {
                string head = right + "p_Pets/Head_" + i;
                lines.Add(head + " @355," + (-45 - 40 * i));
                lines.Add(head + "/btn_Selector UIButton");
                lines.Add(head + "/ps_Panel PackedSprite anims=selected");
                lines.Add(head + "/ps_Head PackedSprite anims=" + heads);
                lines.Add(head + "/ps_Command PackedSprite Animation clips=Command anims=giveFive,layDown,playDead,sit,soap,shampoo,shampooPro,vitamin,pill,antibiotic");
                lines.Add(head + "/lbl_Level SpriteText");
                lines.Add(head + "/pb_Experience UIProgressBar");
            }
            // Each option button calls a handler named after it on the options script.
            // btn_Achievements is also the object the script's _btn_Achievements field names.
            foreach (var o in new[] { "Ranking", "Like", "Credits", "Achievements", "MoreGames", "Close" })
            {
                lines.Add(options + "btn_" + o + " UIButton >" + options + "Script." + o + "Event");
            }
            // Five coin packs, li_0 to li_4, each calling Buy<i>Event on the buy script.
            for (int i = 0; i < 5; i++)
            {
                string item = buy + "ps_Panel/sl_Scroll/Mover/li_" + i + "/ps_Panel";
                lines.Add(item + " UIButton >" + buy + "Script.Buy" + i + "Event");
                lines.Add(item + "/lbl_Price SpriteText");
                lines.Add(item + "/lbl_Qty SpriteText");
            }
            // Each period tab is a radio button calling a handler named after it, such as
            // DailyEvent.
            foreach (var period in new[] { "Daily", "Weekly", "Monthly", "General" })
            {
                lines.Add("Ranking/tab_" + period + " UIRadioBtn >Ranking/Script." + period + "Event");
            }
            // These seven names repeat the list used for the ranking script's _self_lbl_ fields,
            // so the labels exist at the paths those fields name; the two lists must change
            // together.
            lines.AddRange(new[] { "Position", "Name", "York", "Pug", "Poodle", "Fox", "Score" }.Select(l => "Ranking/Self/lbl_" + l + " SpriteText"));
            new SceneBuilder(null).Build(lines);
        }

        /// <summary>A menu list item: its button (child 0) with the MenuItem, label, lock and, unless free (tricks), price tag.</summary>
        private static IEnumerable<string> Item(string path, string tag, string menuItemType, string handler, string key, bool priced = true)
        {
            // The button is the row's first child, and every lock, price and label path below
            // hangs from it.
            string btn = path + "/btn";
            // A null tag leaves out the "#" token entirely, as for the training rows.
            yield return path + (tag == null ? "" : " #" + tag) + " UIListItemContainer";
            // The MenuItem fields name the lock sprite and label under the button, and the price
            // sprite and label only when priced, so every field points at an entry yielded below.
            yield return btn + " UIButton MenuItem _menuItemType=" + menuItemType + " _ps_Lock=" + btn + "/ps_Lock _lbl_Lock=" + btn + "/ps_Lock/lbl"
                + (priced ? " _ps_Price=" + btn + "/ps_Price _lbl_Price=" + btn + "/ps_Price/lbl" : "") + " _hideIfLocked= >" + handler;
            // Completes Label's key with the row's key, such as Object_Soap.
            yield return btn + "/lbl " + Label + key;
            yield return btn + "/ps_Lock PackedSprite";
            yield return btn + "/ps_Lock/lbl SpriteText";
            // Priced rows yield seven entries and unpriced rows five; the entries are produced
            // lazily as AddRange enumerates them.
            if (priced)
            {
                yield return btn + "/ps_Price PackedSprite";
                yield return btn + "/ps_Price/lbl SpriteText";
            }
        }
    }
}
