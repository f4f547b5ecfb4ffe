/*
 * Cycles through eleven credit strings, flipping each one in and out by rotating the object about
 * its Y axis. In Show, the rotation falls from 90 to 0 degrees at 100 degrees per second, about
 * 0.9 s. Stay then holds for one second. In Close, the rotation jumps to 359 and falls at 200
 * degrees per second until it passes below 270. It then resets to 90 with the next text, wrapping
 * after the last. OnEnable restarts at the first string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Credits : MonoBehaviour
{
		private const float Speed = 100f;

		private enum State
		{
				Show,
				Stay,
				Close
		}

		public SpriteText _lbl_Content;
		private IList<StringsKeys> _texts = new StringsKeys[] {
				StringsKeys.Credits_0, StringsKeys.Credits_1,
				StringsKeys.Credits_2, StringsKeys.Credits_3,
				StringsKeys.Credits_4, StringsKeys.Credits_5,
				StringsKeys.Credits_6, StringsKeys.Credits_7,
				StringsKeys.Credits_8, StringsKeys.Credits_9,
				StringsKeys.Credits_10
		};
		/// <summary>
		/// Seconds left in the Stay state. Show resets it to 1 just before switching to Stay.
		/// </summary>
		private float _wait = 1f;

		private int Index { get; set; }

		private State MyState { get; set; }

		private void OnEnable ()
		{
				Index = 0;
				MyState = State.Show;
				transform.localRotation = Quaternion.Euler (new Vector3 (0f, 90f, 0f));
				SetText ();
		}

		private void SetText ()
		{
				// The stored strings hold a literal backslash followed by n, which is turned into
				// a real line break here.
				_lbl_Content.Text = Strings.Get (_texts [Index]).Replace ("\\n", "\n");
		}

		private void Update ()
		{
				switch (MyState) {
				case State.Show:
						var next = transform.localRotation.eulerAngles.y - Speed * Time.deltaTime;
			
						// Once the value would drop below zero it is clamped to exactly 0, so the
						// text always ends face-on.
						if (next < 0) {
								transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
								MyState = State.Stay;
								_wait = 1f;
						} else {
								transform.localRotation = Quaternion.Euler (new Vector3 (0f, next, 0f));
						}
						break;
				case State.Stay:
						_wait -= Time.deltaTime;

						if (_wait < 0f) {
								MyState = State.Close;
								// The rotation starts at 359 rather than 0 because eulerAngles.y
								// reads back in the 0–360 range. From 0 the next value would be
								// negative, already below 270, and the Close state would end on
								// its first frame.
								transform.localRotation = Quaternion.Euler (new Vector3 (0f, 359, 0f));
						}
						break;
				case State.Close:
						var next2 = transform.localRotation.eulerAngles.y - 200f * Time.deltaTime;

						if (next2 < 270) {
								transform.localRotation = Quaternion.Euler (new Vector3 (0f, 90f, 0f));

								MyState = State.Show;
								// With eleven keys, the index goes from 10 back to 0.
								Index = (Index + 1) % _texts.Count;
								SetText ();
						} else {
								transform.localRotation = Quaternion.Euler (new Vector3 (0f, next2, 0f));
						}
						break;
				}
		}
}
