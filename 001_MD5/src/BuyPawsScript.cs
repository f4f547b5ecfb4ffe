/*
 * Fills the five coin-package rows of the shop with store prices and coin quantities, and starts a
 * consumable purchase when a row's Buy<i>Event runs. Start caches the price and quantity labels of
 * rows li_0 to li_4. After each enable, the next Update reads prices from GameManager.IAPProducts.
 * A successful purchase of package i credits Constants.QtyCoinsPackage[i] paws with an alert and
 * stores HasNoAds as 1.
 */
using FrozenFramework;
using UnityEngine;

public class BuyPawsScript : MonoBehaviour 
{
	/// <summary>
	/// Indexed by package number 0 to 4, matching the li_&lt;i&gt; rows, Constants.QtyCoinsPackage
	/// and the product id suffix.
	/// </summary>
	private SpriteText[] _quantities = new SpriteText[5];
	private SpriteText[] _prices = new SpriteText[5];

	private const int Length = 5;

	private bool _fixScroll;
    
	
	private void Start()
	{
		for (int i = 0; i < Length; i++)
		{
			_prices[i] = transform.parent.FindChild("ps_Panel").FindChild("sl_Scroll").FindChild("Mover").FindChild("li_" + i).FindChild("ps_Panel").FindChild("lbl_Price").GetComponent<SpriteText>();
			_quantities[i] = transform.parent.FindChild("ps_Panel").FindChild("sl_Scroll").FindChild("Mover").FindChild("li_" + i).FindChild("ps_Panel").FindChild("lbl_Qty").GetComponent<SpriteText>();
		}
	}
    
	private void OnEnable()
	{
		_fixScroll = true;
	}
    
	private void Update()
	{
		if (_fixScroll)
		{
			_fixScroll = false;
            
			// The flag is already cleared, so if products are not loaded yet the labels stay
			// unchanged until the panel is enabled again.
			if (GameManager.IAPProducts == null)
				return;

			var productNameBase = "com.galdatro.petplayground.coinspackage0";

			for (int i = 0; i < Length; i++)
			{
				// Replaces the base id's single "0" with the package index; for example, i = 3
				// turns the trailing coinspackage0 into coinspackage3.
				var productId = productNameBase.Replace("0", i.ToString());

				_prices[i].Text = GameManager.IAPProducts[productId].price;
				_quantities[i].Text = Constants.QtyCoinsPackage[i].ToString();
			}
		}
	}
    
	private void Buy0Event()
	{
		// Runs when the store reports the result. On failure the error message is ignored, and the
		// balance and prefs stay unchanged.
		System.Action<bool, string> onComplete = (bool succeeded, string errorMessage) =>
		{
			Debug.Log("Purchase Callback Buy0Event!");

			if (succeeded)
			{
				Debug.Log("Purchase Callback Buy0Event! TRUE");

				GameLogic.ReceivePawsWithAlert(Constants.QtyCoinsPackage[0]);
				FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
			}
		};

		IAP.purchaseConsumableProduct("com.galdatro.petplayground.coinspackage0", onComplete);
	}

	private void Buy1Event()
	{
		System.Action<bool, string> onComplete = (bool succeeded, string errorMessage) =>
		{
			if (succeeded)
			{
				GameLogic.ReceivePawsWithAlert(Constants.QtyCoinsPackage[1]);
				FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
			}
		};

		IAP.purchaseConsumableProduct("com.galdatro.petplayground.coinspackage1", onComplete);
	}

	private void Buy2Event()
	{
		System.Action<bool, string> onComplete = (bool succeeded, string errorMessage) =>
		{
			if (succeeded)
			{
				GameLogic.ReceivePawsWithAlert(Constants.QtyCoinsPackage[2]);
				FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
			}
		};

		IAP.purchaseConsumableProduct("com.galdatro.petplayground.coinspackage2", onComplete);
	}

	private void Buy3Event()
	{
		System.Action<bool, string> onComplete = (bool succeeded, string errorMessage) =>
		{
			if (succeeded)
			{
				GameLogic.ReceivePawsWithAlert(Constants.QtyCoinsPackage[3]);
				FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
			}
		};

		IAP.purchaseConsumableProduct("com.galdatro.petplayground.coinspackage3", onComplete);
	}

	/// <summary>
	/// Same flow as the other Buy methods for package 4, with its quantity read from index 4.
	/// </summary>
	private void Buy4Event()
	{
		System.Action<bool, string> onComplete = (bool succeeded, string errorMessage) =>
		{
			if (succeeded)
			{
				GameLogic.ReceivePawsWithAlert(Constants.QtyCoinsPackage[4]);
				FrozenPlayerPrefs.SetInt(PlayerPrefsKeys.HasNoAds.ToString(), 1);
			}
		};

		IAP.purchaseConsumableProduct("com.galdatro.petplayground.coinspackage4", onComplete);
	}
}
