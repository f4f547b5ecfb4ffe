/*
 * Describes every prefab as one text line, a path followed by the components and settings that
 * SceneBuilder reads. Lines writes the fixed entries and generates the rest per effect, pet, bed
 * or bowl, toy kind and obstacle kind, so a new ToyType or ObstacleType member gets a template
 * with no edit here. Build registers each top-level template in SceneBuilder.Prefabs by name and
 * only then rigs the four pet templates, since Rig reads the BoneAnimation and renderer that the
 * pet lines add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SmoothMoves;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The prefabs the game instantiates, built as templates under an inactive, persistent root (a copy of a
    /// template is active). Art is a blank placeholder with the animations the code plays.
    /// </summary>
    internal static class Prefabs
    {
        /// <summary>The root clips of an environment object; DeleteEO ends by deleting it.</summary>
        private const string EOClips = "Animation clips=SelectEO,ObjectToInsert,DeleteEO:Delete";

        /// <summary>
        /// The three anims every bowl, bed and toy sprite gets, from empty to full.
        /// </summary>
        private const string Levels = "empty,half,full";

        private static readonly string[] PetClips =
        {
            "stand", "walk", "idle", "givepaw", "sit", "sleep", "shampoo", "run", "playdead", "poo", "remedy", "jump", "eat", "pee", "drink", "laydown", "play"
        };

        /// <summary>
        /// Expression clips, which Rig puts with the blink on layer 1, apart from the body clips.
        /// </summary>
        private static readonly string[] FaceClips =
        {
            "face_angry", "face_astonished", "face_bored", "face_cheerful", "face_dead", "face_happy", "face_sad", "face_sick", "face_sleep", "face_stand"
        };

        public static void Build()
        {
            // Cleared first so the table holds only the templates of the root made below.
            SceneBuilder.Prefabs.Clear();
            var root = new GameObject("Prefabs");
            // Deactivated before SceneBuilder adds anything, so no template script runs Awake or
            // Start while it sits here as a template.
            root.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(root);
            new SceneBuilder(root.transform).Build(Lines());
            // Only the root's direct children are registered, by name; nested paths such as
            // Paw/Sprite are parts of their template, and a repeated name would keep the last one.
            for (int i = 0; i < root.transform.childCount; i++)
            {
                var template = root.transform.GetChild(i).gameObject;
                SceneBuilder.Prefabs[template.name] = template;
            }
            // These are template names: Foxsp is the fox, and each has a Pet child from its /Pet
            // line that carries the BoneAnimation Rig fills.
            foreach (var pet in new[] { "Foxsp", "Pug", "Puldo", "York" })
            {
                Rig(SceneBuilder.Prefabs[pet].transform.FindChild("Pet").gameObject);
            }
        }

        private static IEnumerable<string> Lines()
        {
            // The DesireEffect icon gets one anim per AttributeType number from 0 to 11, named
            // after the enum member, or none where the enum defines no member for that number.
            var lines = new List<string>
            {
                "Cell Cell PackedSprite anims=free,blocked,selected",
                "Column Column _cellPrefab=$Cell",
                "Paw #Paw Paw",
                "Paw/Sprite PackedSprite",
                "Xp #XpEffect XpEffect",
                "Xp/Sprite PackedSprite",
                "Pee #Pee PeeEO",
                "Pee/Sprite PackedSprite Animation anims=pee0,pee1,pee2,pee3 clips=Drop",
                "Poo #Poo PooEO",
                "Poo/Adjust/Sprite PackedSprite Animation clips=PooFall",
                "Bone BoneEO " + EOClips,
                "Gravestone GravestoneEO " + EOClips + " _lbl_Name=Gravestone/lbl",
                "Gravestone/lbl SpriteText",
                "DesireEffect DesireEffect Animation clips=PopOut:Delete _psIcon=DesireEffect/Icon",
                "DesireEffect/Icon PackedSprite anims=" + string.Join(",", Enumerable.Range(0, 12).Select(i => Enum.GetName(typeof(AttributeType), i) ?? "none")),
                "FlyEffect FlyEffect _fly=FlyEffect/fly",
                "FlyEffect/fly",
                "fx_Bubble",
                "fx_Dust",
                "fx_Sick Animation clips=Sick*",
                "fx_Clean CleanEffect Animation clips=Clean:Closing:Close playAutomatically=true",
                "FixEffect FixEffect Animation clips=Fix:Delete playAutomatically=true",
                "MissionItem UIListItemContainer",
                "MissionItem/Script MissionItem _ps_Reward=MissionItem/ps_Reward _ps_Check=MissionItem/ps_Check _lbl_Description=MissionItem/lbl_Description"
                    + " _lbl_Reward=MissionItem/lbl_Reward _btn_Panel=MissionItem/btn_Panel",
                "MissionItem/btn_Panel UIButton Animation clips=Done* >MissionItem/Script.TapEvent",
                "MissionItem/ps_Reward PackedSprite anims=coin,xp",
                "MissionItem/ps_Check PackedSprite",
                "MissionItem/lbl_Description SpriteText",
                "MissionItem/lbl_Reward SpriteText",
                "RankingItem RankingItem UIListItemContainer _ps_Device=RankingItem/ps_Device _pb_Missions=RankingItem/pb_Missions"
                    + string.Concat(new[] { "Position", "Name", "York", "Pug", "Poodle", "Fox", "Score" }.Select(l => " _lbl_" + l + "=RankingItem/lbl_" + l)),
                "RankingItem/ps_Device PackedSprite anims=ios,wp,web,android",
                "RankingItem/pb_Missions UIProgressBar",
                "FreeCoinsItem FreeCoinsItem UIListItemContainer _ps_Check=FreeCoinsItem/ps_Check _lbl_Title=FreeCoinsItem/lbl_Title _lbl_Reward=FreeCoinsItem/lbl_Reward"
                    + " _btn_Panel=FreeCoinsItem/btn_Panel",
                "FreeCoinsItem/ps_Check PackedSprite",
                "FreeCoinsItem/lbl_Title SpriteText",
                "FreeCoinsItem/lbl_Reward SpriteText",
                "FreeCoinsItem/btn_Panel UIButton",
            };
            // These seven label children must carry the same names as the seven _lbl_ fields on
            // the RankingItem line, since those fields point at them by path.
            lines.AddRange(new[] { "Position", "Name", "York", "Pug", "Poodle", "Fox", "Score" }.Select(l => "RankingItem/lbl_" + l + " SpriteText"));
            foreach (var fx in new[] { "fx_Water", "fx_Food", "fx_Sleep", "fx_Level" })
            {
                lines.Add(fx + " ParticleSystem");
            }
            // Each pair is template:pet type; the Foxsp template gets _petType=Fox while the
            // others use their own name, and each pet also gets a separate Anim template.
            foreach (var pet in new[] { "Foxsp:Fox", "Pug:Pug", "Puldo:Puldo", "York:York" }.Select(p => p.Split(':')))
            {
                lines.Add(pet[0] + " Pet _petType=" + pet[1]);
                lines.Add(pet[0] + "/Pet SmoothMoves.BoneAnimation SkinnedMeshRenderer");
                lines.Add(pet[0] + "Anim Animation clips=idle*");
            }
            foreach (var eo in new[] { "BedBasic:Bed_BasicEO", "BedChic:Bed_ChicEO", "FoodBasic:FoodBowl_BasicEO", "FoodMetallic:FoodBowl_MetallicEO", "FoodAuto:FoodBowl_AutoEO",
                "WaterBasic:WaterBowl_BasicEO", "WaterMetallic:WaterBowl_MetallicEO", "WaterAuto:WaterBowl_AutoEO" }.Select(p => p.Split(':')))
            {
                lines.Add(eo[0] + " " + eo[1] + " " + EOClips);
                lines.Add(eo[0] + "/Sprite PackedSprite anims=" + Levels);
            }
            // One template per ToyType member: a kind named K gets _configType=K,
            // _fixRewardCoinType=RepairK and _fx_ToPlay=K_FX, so ConfigType and RewardCoinType
            // need members with those names.
            foreach (var toy in Enum.GetNames(typeof(ToyType)))
            {
                lines.Add(toy + " Toy_EO _toyType=" + toy + " _configType=" + toy + " _fixRewardCoinType=Repair" + toy + " " + EOClips);
                lines.Add(toy + "/Adjust/Sprite PackedSprite Animation Bouncer anims=" + Levels + " clips=Bounce:Bounce _fx_ToPlay=" + toy + "_FX");
            }
            foreach (var obstacle in Enum.GetNames(typeof(ObstacleType)))
            {
                lines.Add(obstacle + " Obstacle_EO _obstacleType=" + obstacle + " " + EOClips);
            }
            return lines;
        }

        /// <summary>
        /// The pet's bone animation: each body clip loops and ends with "AnimEnd" (the play clip also raises
        /// "PlayToy" halfway); the face clips and the blink play on a layer of their own. Its renderer's bounds
        /// are the tap area.
        /// </summary>
        private static void Rig(GameObject pet)
        {
            var bones = pet.GetComponent<BoneAnimation>();
            foreach (var clip in PetClips)
            {
                // Events as (time, name) pairs on a one-second clip: play raises PlayToy at 0.5
                // and AnimEnd at 1, every other clip only AnimEnd at 1.
                bones.AddClip(clip, 1f, true, clip == "play" ? new[] { (0.5f, "PlayToy"), (1f, "AnimEnd") } : new[] { (1f, "AnimEnd") });
            }
            foreach (var clip in FaceClips.Concat(new[] { "blink" }))
            {
                // The face clips loop; blink is the one clip here passed false, so it plays once.
                bones.AddClip(clip, 1f, clip != "blink").layer = 1;
            }
            // Centre (0, 35, 0) and size 80 by 70 give a box from x -40 to 40 and y 0 to 70, so
            // the tap area sits on and above the pet's origin.
            pet.GetComponent<SkinnedMeshRenderer>().localBounds = new Bounds(new Vector3(0f, 35f, 0f), new Vector3(80f, 70f, 10f));
        }
    }
}
