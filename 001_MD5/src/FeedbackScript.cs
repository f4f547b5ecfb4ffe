/*
 * Shows the result of a training attempt and lets the player reward or scold the selected pet.
 * Reset plays one animation on the before sprite for the requested action and one on the after
 * sprite for the action performed. A name outside the four known actions leaves that sprite
 * unchanged. It also shows the GiveSnack price. Start registers the script in
 * GameLogic.FeedbackScript. CorrectEvent gives a snack only if PawTradeManager.CanBuy allows
 * GiveSnack, and otherwise plays an error sound and the paws popup. WrongEvent always scolds. Both
 * set _waitToTap to 0.5, and both return to training after acting on the pet.
 */
using UnityEngine;

public class FeedbackScript : MonoBehaviour
{
		public PackedSprite _ps_Before;
		public PackedSprite _ps_After;
		public SpriteText _lbl_CorrectPrice;

		private UIScrollList _scroll;
		private bool _fixScroll;

		private UIScrollList Scroll {
				get {
						if (_scroll == null) {
								_scroll = transform.parent.FindChild ("sl_Scroll").GetComponent<UIScrollList> ();
						}
			
						return _scroll;
				}
		}

		public void Reset (string toDo, string done)
		{
				switch (toDo) {
				case "GiveMeFiveAction":
						_ps_Before.PlayAnim ("givePaw");
						break;

				case "LayDownAction":
						_ps_Before.PlayAnim ("layDown");
						break;

				case "PlayDeadAction":
						_ps_Before.PlayAnim ("dead");
						break;

				case "SitAction":
						_ps_Before.PlayAnim ("sit");
						break;
				}

				switch (done) {
				case "GiveMeFiveAction":
						_ps_After.PlayAnim ("givePaw");
						break;

				case "LayDownAction":
						_ps_After.PlayAnim ("layDown");
						break;

				case "PlayDeadAction":
						_ps_After.PlayAnim ("dead");
						break;

				case "SitAction":
						_ps_After.PlayAnim ("sit");
						break;
				}

				_lbl_CorrectPrice.Text = Constants.PawTradeItems [PawTradeType.GiveSnack].PawPrice.ToString ();
		}

		private void Start ()
		{
				GameLogic.FeedbackScript = this;
		}

		private void OnEnable ()
		{
				_fixScroll = true;
		}

		private void Update ()
		{
				// On the first Update after each enable, the scroll position is nudged up and
				// straight back down, so its net value is unchanged.
				if (_fixScroll) {
						_fixScroll = false;

						Scroll.ScrollPosition += 0.01f;
						Scroll.ScrollPosition -= 0.01f;
				}
		}

		private void CorrectEvent ()
		{
				GameLogic.Instance._waitToTap = 0.5f;

				if (GameLogic.Instance.PawTradeManager.CanBuy (PawTradeType.GiveSnack)) {
						GameLogic.Instance.SelectedPet.ReceiveSnack ();
						GameLogic.PanelsScript.OpenTraining ();
				} else {
						GameLogic.SoundManager.Error_FX.PlayFX ();
						GameLogic.PopupPaws.Show ();
				}

		}

		private void WrongEvent ()
		{
				GameLogic.Instance._waitToTap = 0.5f;
				GameLogic.Instance.SelectedPet.ReceiveScold ();
				GameLogic.PanelsScript.OpenTraining ();
		}
}
