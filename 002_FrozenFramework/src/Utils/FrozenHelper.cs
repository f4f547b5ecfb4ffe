using UnityEngine;
using System;

namespace FrozenFramework.Utils
{
	/// <summary>
	/// Class that holds some helper classes wit no set object.
	/// </summary>
	public  class FrozenHelper
	{
		public FrozenHelper (){}

		/// <summary>
		/// Enables the GO.
		/// convenient class when you are wondering which GameObject
		/// is going to be disabled
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		/// <param name="affectChildren">If set to <c>true</c> affect children.</param>
		public static void EnableGO (GameObject obj, bool enable, bool affectChildren)
		{
			obj.SetActive (enable);
			if (affectChildren)
			{
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					EnableGO (obj.transform.GetChild (i).gameObject, enable, affectChildren);
				}
			}
		}

		/// <summary>
		/// Converts the string to enum.
		/// </summary>
		/// <returns>The string to enum.</returns>
		/// <param name="stringToBeConverted">String to be converted.</param>
        public static TheEnum ConvertStringToEnum<TheEnum>(string stringToBeConverted)
        {
            return (TheEnum)Enum.Parse(typeof(TheEnum), stringToBeConverted);
        }

		/// <summary>
		/// Converts the DP to pixels.
		/// </summary>
		/// <returns>The size in pixels.</returns>
		/// <param name="size">Size.</param>
		/// <param name="density">Density.</param>
		public static int ConvertDPToPixels (float size, float density)
		{
			float div = 0;
			//LDPI
			if (density >= 120 && density < 160)
			{
				div = 0.75f;
			}
			//MDPI
			else if (density >= 160 && density < 240)
			{
				div = 1f;
			}
			//HDPI
			else if (density >= 240 && density < 320)
			{
				div = 1.5f;
			}
			//XHDPI
			else if (density >= 320)
			{
				div = 2;
			}
			else //If it is none (Editor), GOTO with HDPI
			{
				div = 1.5f;
			}

			return (int)Mathf.Round (size * div);
		}			

		/// <summary>
		/// Devices the is tablet.
		/// </summary>
		/// <returns>Always <c>false</c>.</returns>
		public static bool IsTablet ()
		{
			return false;
		}
	}
}
