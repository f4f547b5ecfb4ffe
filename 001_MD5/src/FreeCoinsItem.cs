/*
 * Runs one row of the free-coins list, using delegates that Reset supplies. Reset has to run
 * before the first Update, because Update invokes those delegates. Each frame the check mark
 * follows IsChecked, and the reward label goes blank once the row is checked. TapEvent runs the
 * supplied action only while the row is unchecked.
 */
using System;
using UnityEngine;

public class FreeCoinsItem : MonoBehaviour
{
		public PackedSprite _ps_Check;
		public SpriteText _lbl_Title;
		public SpriteText _lbl_Reward;
		public UIButton _btn_Panel;

		private Func<string> Reward { get; set; }

		private Func<bool> IsChecked { get; set; }

		private Action MethodToInvoke { get; set; }

		private void Update ()
		{
				var isChecked = IsChecked.Invoke ();

				if (_ps_Check.gameObject.activeInHierarchy != isChecked) {
						_ps_Check.gameObject.SetActive (IsChecked.Invoke ());
				}

				var reward = isChecked ? string.Empty : Reward.Invoke ();

				if (_lbl_Reward.Text != reward) {
						_lbl_Reward.Text = reward;
				}
		}

		public void Reset (string title, Func<string> reward, Func<bool> isChecked, Action methodToInvoke)
		{
				Reward = reward;
				IsChecked = isChecked;

				_lbl_Title.Text = title;
				_lbl_Reward.Text = Reward.Invoke ();
				_ps_Check.gameObject.SetActive (IsChecked.Invoke ());
				MethodToInvoke = methodToInvoke;

				// The button calls TapEvent on this script by name, so renaming that method stops
				// the taps from reaching it.
				_btn_Panel.scriptWithMethodToInvoke = this;
				_btn_Panel.methodToInvoke = "TapEvent";
		}

		private void TapEvent ()
		{
				if (!IsChecked.Invoke ()) {
						MethodToInvoke.Invoke ();
				}
		}
}
