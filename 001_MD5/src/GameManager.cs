/*
 * The game's app-wide services, reached statically from every scene: the popup and the scene's
 * EZ GUI manager, the screen width in world units, the store's products, analytics (printed), the
 * web view, notifications, Twitter and Facebook (their successes pay through GameLogic), the pool
 * of reusable objects and the game server. The server calls send the player's data from
 * GameLogic.Instance and hand the server's answer straight to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FrozenFramework.ReusableObject;
using UnityEngine;

public static class GameManager
{
    /// <summary>
    /// The visible world is 480 units high (854 wide on the design screen).
    /// </summary>
    private const float WorldHeight = 480f;

    private static UIManager _uiManager;
    private static readonly StoreProducts _iapProducts = new StoreProducts();

    public static readonly FrozenNotification FrozenNotification = new FrozenNotification();
    public static readonly FrozenTwitter FrozenTwitter = new FrozenTwitter(TwitterFollowed, GameLogic.TwitterStatusUpdate);
    public static readonly FrozenFacebook FrozenFacebook = new FrozenFacebook(GameLogic.FacebookDialogCompleted);

    /// <summary>
    /// Nothing in the game raises pooled objects, so the pool has no creator; it takes back the
    /// objects that deactivate.
    /// </summary>
    public static readonly ReusableObjectsFactory<ReusableObjectType> ReusableObjectsFactory = new ReusableObjectsFactory<ReusableObjectType>(null);

    /// <summary>
    /// Set by PopupScript.Start.
    /// </summary>
    public static PopupScript PopupScript { get; set; }

    /// <summary>
    /// The current scene's EZ GUI manager, looked up again after a scene change.
    /// </summary>
    public static UIManager UIManager
    {
        get
        {
            if (_uiManager == null)
            {
                _uiManager = (UIManager)UnityEngine.Object.FindObjectOfType(typeof(UIManager));
            }
            return _uiManager;
        }
    }

    public static float ScreenWidth
    {
        get { return Screen.width * WorldHeight / Screen.height; }
    }

    /// <summary>
    /// The store's products by id; each id is asked of the store the first time the game looks it up.
    /// </summary>
    public static IDictionary<string, IAPProduct> IAPProducts
    {
        get { return _iapProducts; }
    }

    private sealed class StoreProducts : Dictionary<string, IAPProduct>, IDictionary<string, IAPProduct>
    {
        IAPProduct IDictionary<string, IAPProduct>.this[string id]
        {
            get { return Ask(id) ? this[id] : null; }
            set { this[id] = value; }
        }

        bool IDictionary<string, IAPProduct>.ContainsKey(string id)
        {
            return Ask(id);
        }

        private bool Ask(string id)
        {
            if (!ContainsKey(id))
            {
                IAP.requestProductData(new[] { id }, products => products.ForEach(p => this[p.productId] = p));
            }
            return ContainsKey(id);
        }
    }

    /// <summary>
    /// The ids of the products the store holds as bought.
    /// </summary>
    public static IEnumerable<string> PurchasedProducts
    {
        get { return IAP.purchasedProducts(); }
    }

    public static void LogPageView(string page)
    {
        Debug.Log("[Analytics] page view: " + page);
    }

    public static void ShowWebView(string url)
    {
        EtceteraAndroid.showWebView(url);
    }

    public static void QuaraLorServerSave(Action<Hashtable> callback)
    {
        callback(GameServer.Save(PlayerData()));
    }

    public static void QuaraLorServerGetFriendCoins(Action<Hashtable> callback)
    {
        callback(GameServer.GetFriendCoins(GameLogic.Instance.Player.Id));
    }

    public static void QuaraLorServerValidateFriendCode(string code, Action<Hashtable> callback)
    {
        callback(GameServer.ValidateFriendCode(GameLogic.Instance.Player.Id, code));
    }

    public static void FrozenLogicServerRanking(PeriodType periodType, Action<Hashtable> callback)
    {
        callback(GameServer.Ranking(GameLogic.Instance.Player.Id, periodType.ToString()));
    }

    /// <summary>
    /// The follow is remembered, so the free-coins list shows it done and pays it once.
    /// </summary>
    private static void TwitterFollowed()
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.IsFollowingOnTwitter.ToString(), 1);
        PlayerPrefs.Save();
        GameLogic.TwitterFollow();
    }

    /// <summary>
    /// The player as the server keeps it: ids, name, the friend code entered and the coins to send
    /// to that friend, each breed's level (0 when the player has none), score and missions done.
    /// </summary>
    private static Hashtable PlayerData()
    {
        GameLogic game = GameLogic.Instance;
        var data = new Hashtable
        {
            { "Id", game.Player.Id }, { "Name", game.Player.PlayerName }, { "FriendCode", game.Player.FriendCode },
            { "CoinsToSend", game.Player.CoinsToSend }, { "FoxLevel", 0 }, { "PugLevel", 0 }, { "PoodleLevel", 0 }, { "YorkLevel", 0 },
            { "Score", game.MyScore }, { "MissionsDone", GameLogic.MissionManager.DoneMissions },
            { "Platform", Application.platform.ToString() }
        };
        foreach (Pet pet in game.Pets)
        {
            data[pet._petType == PetType.Puldo ? "PoodleLevel" : pet._petType + "Level"] = pet.Level.CurrentLevel;
        }
        return data;
    }
}
