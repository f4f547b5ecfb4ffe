/*
 * Builds the construction menu's scroll list and announces menu entries that a new level unlocks.
 * Start collects every object tagged li_Construct, orders them by descending vertical position,
 * and subscribes each one to a "MaxLevel" key built from its unlock value. Each time the panel is
 * enabled, the next Update clears the alert badge and starts a coroutine that refills the list one
 * entry per frame, unlocked entries first. It also shows any pending unlock popup. NewLevel
 * gathers the labels of newly unlocked entries into NewItems. It shows them at once if the
 * construct panel is current, otherwise it raises the badge. The tap handlers pass a trade type, a
 * prefab and a mission event to GameLogic.Instance.ConstructItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class ConstructScript : MonoBehaviour
{
		/// <summary>
		/// Looked up lazily from the sibling sl_Scroll object on first use through Scroll.
		/// </summary>
		private UIScrollList _scroll;
		/// <summary>
		/// Set by OnEnable and cleared by the next Update, so the list rebuild runs once per
		/// enable, inside Update.
		/// </summary>
		private bool _fixScroll;
		/// <summary>
		/// Keys NewLevel has already handled, so a key published again adds no labels a second
		/// time.
		/// </summary>
		private IList<string> _levels = new List<string> ();

		/// <summary>
		/// Accumulates one label line per unlocked entry across any number of levels, until
		/// ShowAlertPopup shows the text and resets this to null.
		/// </summary>
		private StringBuilder NewItems { get; set; }

		/// <summary>
		/// Menu entries sorted top to bottom by world y. FillItems keeps this order within the
		/// unlocked pass and within the locked pass.
		/// </summary>
		private IList<GameObject> ListItems { get; set; }

		private UIScrollList Scroll {
				get {
						if (_scroll == null) {
								_scroll = transform.parent.FindChild ("sl_Scroll").GetComponent<UIScrollList> ();
						}
			
						return _scroll;
				}
		}

		private void Start ()
		{
				var listItems = GameObject.FindGameObjectsWithTag ("li_Construct");
				ListItems = new List<GameObject> ();
				var insert = false;

				foreach (var item in listItems) {
						// Several entries can share an unlock value, so the same key may be
						// attached more than once. The _levels check in NewLevel absorbs the
						// repeats.
						GameLogic.Publishers.Attach ("MaxLevel" + item.transform.GetChild (0).GetComponent<MenuItem> ().ValueToUnlock, NewLevel);
						insert = false;
						// Insertion sort by descending y. With y values 5, 10, 7 arriving in that
						// order, 10 goes before 5, then 7 goes between them: [10, 7, 5]. An entry
						// whose y equals an existing one is never greater, so it lands after it.
						for (int i = 0; i < ListItems.Count; i++) {
								if (item.transform.position.y > ListItems [i].transform.position.y) {
										ListItems.Insert (i, item);
										insert = true;
										break;
								}
						}
						if (!insert) {
								ListItems.Add (item);
						}
				}
		}

		private void OnEnable ()
		{
				_fixScroll = true;
		}

		private void Update ()
		{
				if (_fixScroll) {
						_fixScroll = false;

						// The panel is now open, so the badge raised by NewLevel is cleared.
						GameLogic.PanelsScript.ShowConstructAlert (false);

						// StartCoroutine runs FillItems up to its first yield straight away, so
						// the list is cleared and its first entry added before the scroll nudge
						// below.
						StartCoroutine (FillItems ());

						// The two steps cancel out, leaving the position where it was, but the
						// value is set through the ScrollPosition setter twice.
						Scroll.ScrollPosition += 0.01f;
						Scroll.ScrollPosition -= 0.01f;

						ShowAlertPopup ();
				}
		}

		/// <summary>
		/// Makes two passes over ListItems: unlocked entries first, then locked ones. It yields
		/// after each add, so one entry joins the list per frame.
		/// </summary>
		private IEnumerator FillItems ()
		{
				Scroll.ClearList (false);

				foreach (var go in ListItems) {
						if (!go.transform.GetChild (0).GetComponent<MenuItem> ().IsLocked) {
								Scroll.AddItem (go);
								yield return null;
						}
				}

				foreach (var go in ListItems) {
						if (go.transform.GetChild (0).GetComponent<MenuItem> ().IsLocked) {
								Scroll.AddItem (go);
								yield return null;
						}
				}
		}

		private void ShowAlertPopup ()
		{
				// Null means nothing is pending. After the popup is queued the builder is dropped,
				// so each batch of labels appears once.
				if (NewItems != null) {
						GameManager.PopupScript.EnqueueShow (new PopupItem (Strings.Get (StringsKeys.Alert_NewItems),
								NewItems.ToString (), StringsKeys.Button_Ok, () => { }, null));
            
						NewItems = null;
				}
		}

		/// <summary>
		/// Publisher callback for a "MaxLevel" key. For "MaxLevel3", val is 3, and the label text
		/// of every entry whose ValueToUnlock equals 3 is appended to NewItems.
		/// </summary>
		private void NewLevel (string key)
		{
				if (_levels.Contains (key)) {
						return;
				}

				_levels.Add (key);

				var val = int.Parse (key.Replace ("MaxLevel", string.Empty));

				if (NewItems == null) {
						NewItems = new StringBuilder ();
				}

				foreach (var item in ListItems) {
						if (item.transform.GetChild (0).GetComponent<MenuItem> ().ValueToUnlock == val) {
								NewItems.AppendLine (item.transform.GetChild (0).FindChild ("lbl").GetComponent<SpriteText> ().Text);
						}
				}

				// The popup is shown only while the construct panel is the left panel's current
				// one. Otherwise the badge is set, and the next enable clears it and calls
				// ShowAlertPopup.
				if (GameLogic.Instance.LeftPanel.CurrentPanel.name == "p_Construct") {
						ShowAlertPopup ();
				} else {
						GameLogic.PanelsScript.ShowConstructAlert (true);
				}
		}

		#region EventTap
		public void BedBasicButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyBedBasic, GamePrefabs.Instance._bedBasicPrefab, MissionEventType.Constructed_BedBasic);
		}

		public void BedChicButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyBedChic, GamePrefabs.Instance._bedChicPrefab, MissionEventType.Constructed_BedChic);
		}

		public void BallButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyBall, GamePrefabs.Instance._ballPrefab, MissionEventType.Constructed_Ball);
		}

		public void HedgehogButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyHedgehog, GamePrefabs.Instance._hedgehogPrefab, MissionEventType.Constructed_Hedgehog);
		}

		public void DuckButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyDuck, GamePrefabs.Instance._duckPrefab, MissionEventType.Constructed_Duck);
		}

		public void FrogButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyFrog, GamePrefabs.Instance._frogPrefab, MissionEventType.Constructed_Frog);
		}

		public void BearButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyBear, GamePrefabs.Instance._bearPrefab, MissionEventType.Constructed_Bear);
		}

		public void WaterBasicButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyWaterBowlBasic, GamePrefabs.Instance._waterBasicPrefab, MissionEventType.Constructed_WaterBowlBasic);
		}

		public void WaterMetallicButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyWaterBowlMetallic, GamePrefabs.Instance._waterMetallicPrefab, MissionEventType.Constructed_WaterBowlMetallic);
		}

		public void WaterAutoButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyWaterBowlAuto, GamePrefabs.Instance._waterAutoPrefab, MissionEventType.Constructed_WaterBowlAuto);
		}

		public void FoodBasicButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyFoodBowlBasic, GamePrefabs.Instance._foodBasicPrefab, MissionEventType.Constructed_FoodBowlBasic);
		}

		public void FoodMetallicButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyFoodBowlMetallic, GamePrefabs.Instance._foodMetallicPrefab, MissionEventType.Constructed_FoodBowlMetallic);
		}

		public void FoodAutoButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyFoodBowlAuto, GamePrefabs.Instance._foodAutoPrefab, MissionEventType.Constructed_FoodBowlAuto);
		}

		public void Tree0Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyTree0, GamePrefabs.Instance._tree0Prefab, MissionEventType.Constructed_Tree0);
		}

		public void Tree1Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyTree1, GamePrefabs.Instance._tree1Prefab, MissionEventType.Constructed_Tree1);
		}

		public void Tree2Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyTree2, GamePrefabs.Instance._tree2Prefab, MissionEventType.Constructed_Tree2);
		}

		public void HydrantButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyHydrant, GamePrefabs.Instance._hydrantPrefab, MissionEventType.Constructed_Hydrant);
		}

		public void BoneButton ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyBone, GamePrefabs.Instance._bonePrefab, MissionEventType.Constructed_Bone);
		}

		public void Grass0Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyGrass0, GamePrefabs.Instance._grass0Prefab, MissionEventType.Constructed_Grass0);
		}

		public void Grass1Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyGrass1, GamePrefabs.Instance._grass1Prefab, MissionEventType.Constructed_Grass1);
		}

		public void Grass2Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyGrass2, GamePrefabs.Instance._grass2Prefab, MissionEventType.Constructed_Grass2);
		}

		public void Grass3Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyGrass3, GamePrefabs.Instance._grass3Prefab, MissionEventType.Constructed_Grass3);
		}

		public void Rock0Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyRock0, GamePrefabs.Instance._rock0Prefab, MissionEventType.Constructed_Rock0);
		}

		public void Rock1Button ()
		{
				GameLogic.Instance.ConstructItem (PawTradeType.BuyRock1, GamePrefabs.Instance._rock1Prefab, MissionEventType.Constructed_Rock1);
		}
		#endregion EventTap
}
