/*
 * Drives the edit panel for the selected object. It lists only the actions that object allows,
 * keeps a progress bar in step with its quantity, and charges a removal price when deleting. Start
 * registers the script in GameLogic.EditScript and caches the four action entries and their bars
 * from the sibling sl_Scroll. OnEnable only sets flags. The next Update rebuilds the list through
 * OnEnableStuff, and every Update copies Quantity / FullQuantity into the repair or fill bar.
 * DeleteEvent pays RemovePrice through PawTradeManager.Buy before deleting. On failure it plays an
 * error sound, deselects, shows the paws popup and moves the left panel to p_NotPanel.
 */
using UnityEngine;

public class EditScript : MonoBehaviour
{
		//Scroll
		private UIListItemContainer _repair;
		private UIListItemContainer _fill;
		private UIListItemContainer _move;
		private UIListItemContainer _remove;
		private UIProgressBar _fillBar;
		private UIProgressBar _cleanBar;

		private UIScrollList _scroll;

		private GameObject _removePriceTag;
		private SpriteText _removePrice;

		/// <summary>
		/// Set on enable and consumed by the next Update, so the list rebuild runs once per enable,
		/// inside Update.
		/// </summary>
		private bool _doOnEnableStuff;
		private bool _fixScroll;

		private void Start ()
		{
				//StaticContainers
				GameLogic.EditScript = this;

				#region Scroll
				var puller = transform.parent.FindChild ("sl_Scroll").transform;
		
				_scroll = puller.GetComponent<UIScrollList> ();

				_repair = puller.FindChild ("li_Repair").GetComponent<UIListItemContainer> ();
				_fill = puller.FindChild ("li_Fill").GetComponent<UIListItemContainer> ();
				_move = puller.FindChild ("li_Move").GetComponent<UIListItemContainer> ();
				_remove = puller.FindChild ("li_Remove").GetComponent<UIListItemContainer> ();
				_fillBar = puller.FindChild ("li_Fill").FindChild ("btn_Panel").FindChild ("pb").GetComponent<UIProgressBar> ();
				_cleanBar = puller.FindChild ("li_Repair").FindChild ("btn_Panel").FindChild ("pb").GetComponent<UIProgressBar> ();

				_removePriceTag = _remove.transform.FindChild ("btn_Panel").FindChild ("ps_Price").gameObject;
				_removePrice = _removePriceTag.transform.FindChild ("lbl").GetComponent<SpriteText> ();
				#endregion Scroll
		}
	
		private void OnEnable ()
		{
				_doOnEnableStuff = true;
				_fixScroll = true;
		}

		/// <summary>
		/// Nonzero only when the selected object implements IBoundaryObstacle and its
		/// IsBoundaryObstacle is true. The price then comes from Constants.PriceToRemove, applied
		/// to the column Id of the first grid cell the object uses.
		/// </summary>
		private int RemovePrice {
				get {
						var selectedEO = GameLogic.Instance.SelectedEO;

						if (selectedEO != null) {
								var eo = selectedEO.EO;

								if (eo != null && eo is IBoundaryObstacle) {
										var ibo = (IBoundaryObstacle)eo;

										if (!ibo.IsBoundaryObstacle) {
												return 0;
										}

										return Constants.PriceToRemove (eo.CellsUsedInGrid [0].Column.Id);
								}
						}

						return 0;
				}
		}

		private void OnEnableStuff ()
		{
				#region Scroll
				if (_fixScroll) {
						_fixScroll = false;
						_scroll.ScrollPosition += 0.01f;
						_scroll.ScrollPosition -= 0.01f;
				}

				// Before re-adding, all four entries are parented back under the scroll and
				// hidden, so only the actions chosen below show up.
				_scroll.ClearList (false);

				_repair.transform.parent = _scroll.transform;
				_fill.transform.parent = _scroll.transform;
				_move.transform.parent = _scroll.transform;
				_remove.transform.parent = _scroll.transform;

				_repair.gameObject.SetActive (false);
				_fill.gameObject.SetActive (false);
				_move.gameObject.SetActive (false);
				_remove.gameObject.SetActive (false);

				var selectedEO = GameLogic.Instance.SelectedEO;

				if (selectedEO != null) {
						var eo = selectedEO.EO;

						if (eo != null) {
								// Entries are added in a fixed order: move, then remove, then the
								// single repair or fill entry. RepairBed and RepairToy share the
								// repair entry, and FillFood and FillWater share the fill entry.
								if (eo.CanMove) {
										_scroll.AddItem (_move);
										_move.gameObject.SetActive (true);
								}

								if (eo.CanDelete) {
										_scroll.AddItem (_remove);
										_remove.gameObject.SetActive (true);
								}

								if (eo is IQuantity) {
										var q = (IQuantity)eo;

										switch (q.FixType) {
										case FixType.RepairBed:
												_scroll.AddItem (_repair);
												_repair.gameObject.SetActive (true);
												break;

										case FixType.RepairToy:
												_scroll.AddItem (_repair);
												_repair.gameObject.SetActive (true);
												break;

										case FixType.FillFood:
												_scroll.AddItem (_fill);
												_fill.gameObject.SetActive (true);
												break;

										case FixType.FillWater:
												_scroll.AddItem (_fill);
												_fill.gameObject.SetActive (true);
												break;
										}
								}

								// The price tag is hidden when nothing is charged. Otherwise its
								// label shows the same PriceToRemove value that RemovePrice
								// returns.
								if (RemovePrice == 0) {
										_removePriceTag.SetActive (false);
								} else {
										_removePrice.Text = Constants.PriceToRemove (eo.CellsUsedInGrid [0].Column.Id).ToString ();
										_removePriceTag.SetActive (true);
								}
						}
				}
				#endregion Scroll
		}

		private void Update ()
		{
				if (_doOnEnableStuff) {
						_doOnEnableStuff = false;
						OnEnableStuff ();
				}
				#region Scroll
				var selectedEO = GameLogic.Instance.SelectedEO;

				if (selectedEO != null) {
						var eo = selectedEO.EO;

						if (eo != null) {
								if (eo is IQuantity) {
										var q = (IQuantity)eo;
										// The ratio of current to full quantity drives whichever
										// bar matches the FixType. Repairs use the clean bar and
										// fills use the fill bar.
										var f = q.Quantity / q.FullQuantity;

										switch (q.FixType) {
										case FixType.RepairBed:
												// The value is assigned only when it differs, so an
												// unchanged ratio leaves the bar alone from frame to
												// frame.
												if (_cleanBar.Value != f) {
														_cleanBar.Value = f;
												}
												break;

										case FixType.RepairToy:
												if (_cleanBar.Value != f) {
														_cleanBar.Value = f;
												}
												break;

										case FixType.FillFood:
												if (_fillBar.Value != f) {
														_fillBar.Value = f;
												}
												break;

										case FixType.FillWater:
												if (_fillBar.Value != f) {
														_fillBar.Value = f;
												}
												break;
										}
								}
						}
				}
				#endregion Scroll
		}

		public void Open ()
		{
				// Both calls go to the pm_Left panel manager: p_NotPanel is brought in backwards
				// first, then p_Edit forwards.
				GameObject.Find ("pm_Left").GetComponent<UIPanelManager> ().BringIn ("p_NotPanel", UIPanelManager.MENU_DIRECTION.Backwards);
				GameObject.Find ("pm_Left").GetComponent<UIPanelManager> ().BringIn ("p_Edit", UIPanelManager.MENU_DIRECTION.Forwards);
		}

		#region Events
		public void DeleteEvent ()
		{
				// Deletion happens only if Buy accepts the current RemovePrice.
				if (GameLogic.Instance.PawTradeManager.Buy (RemovePrice)) {
						GameLogic.Instance.DeleteSelectedObject ();
				} else {
						GameLogic.SoundManager.Error_FX.PlayFX ();
						GameLogic.Instance.SelectedEO.Deselect ();
						GameLogic.PopupPaws.Show ();

						GameObject.Find ("pm_Left").GetComponent<UIPanelManager> ().BringIn ("p_NotPanel", UIPanelManager.MENU_DIRECTION.Forwards);
				}
		}
		#endregion Events
}
