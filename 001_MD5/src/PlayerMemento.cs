/*
 * The player's profile as Player.CreateMemento copies it, field for field.
 */
using System;
using FrozenFramework.Patterns;

/// <summary>
/// Every field is public and readonly, so a copy cannot change after the constructor runs; a later
/// state of the profile needs a new memento.
/// </summary>
[Serializable]
public class PlayerMemento : IMemento
{
    public readonly string Id;
    public readonly string FacebookId;
    public readonly string GoogleId;
    public readonly string GameCenterId;
    public readonly string PlayerName;
    public readonly string MyCode;
    public readonly string FriendCode;
    /// <summary>
    /// GameManager.PlayerData sends the server the live player's CoinsToSend, read from the player
    /// and not from this copy.
    /// </summary>
    public readonly int CoinsToSend;
    public readonly bool IsSetFriendCode;
    public readonly bool Has_IAP_Pug;
    public readonly bool Has_IAP_Fox;
    public readonly bool Has_IAP_Poodle;
    public readonly bool Has_IAP_York;
    public readonly int Elixir;
    public readonly int FreePets;

    /// <summary>
    /// Fifteen parameters, many side by side of one type: swapping two neighbours such as
    /// facebookId and googleId still compiles and stores each in the other's field, so callers must
    /// keep this exact order.
    /// </summary>
    public PlayerMemento(string id, string facebookId, string googleId, string gameCenterId, string playerName, string myCode,
                         string friendCode, int coinsToSend, bool isSetFriendCode, bool has_IAP_Pug, bool has_IAP_Fox,
                         bool has_IAP_Poodle, bool has_IAP_York, int elixir, int freePets)
    {
        Id = id;
        FacebookId = facebookId;
        GoogleId = googleId;
        GameCenterId = gameCenterId;
        PlayerName = playerName;
        MyCode = myCode;
        FriendCode = friendCode;
        CoinsToSend = coinsToSend;
        IsSetFriendCode = isSetFriendCode;
        Has_IAP_Pug = has_IAP_Pug;
        Has_IAP_Fox = has_IAP_Fox;
        Has_IAP_Poodle = has_IAP_Poodle;
        Has_IAP_York = has_IAP_York;
        Elixir = elixir;
        FreePets = freePets;
    }
}
