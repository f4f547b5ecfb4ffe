/*
 * Holds the player's profile: account ids, name, friend codes, purchase flags, Elixir, free pets
 * and a pending coin count. State is saved and restored through the memento pattern. CreateMemento
 * copies every field into a PlayerMemento, and SetMemento writes them all back over the defaults
 * the constructor set.
 */
using System;
using FrozenFramework;
using FrozenFramework.Patterns;

public class Player : IOriginator
{
	private string _myCode;

	/// <summary>
	/// Starts with a fresh GUID as Id, no purchases, zero Elixir and one free pet; SetMemento
	/// overwrites all of these when a save is loaded.
	/// </summary>
	public Player()
	{
		Id = Guid.NewGuid().ToString();
		Has_IAP_Pug = false;
		Has_IAP_Fox = false;
		Has_IAP_Poodle = false;
		Has_IAP_York = false;
		Elixir = 0;
		FreePets = 1;
	}

	public string Id
	{
		get;
		private set;
	}

	public string FacebookId
	{
		get;
		set;
	}

	public string GoogleId
	{
		get;
		set;
	}

	public string GameCenterId
	{
		get;
		set;
	}

	public string PlayerName
	{
		get;
		set;
	}
	
	public bool IsSetFriendCode
	{
		get;
		set;
	}

	public bool Has_IAP_Pug
	{
		get;
		set;
	}

	public bool Has_IAP_Fox
	{
		get;
		set;
	}

	public bool Has_IAP_Poodle
	{
		get;
		set;
	}

	public bool Has_IAP_York
	{
		get;
		set;
	}

	public int Elixir
	{
		get;
		set;
	}

	public int FreePets
	{
		get;
		set;
	}

	/// <summary>
	/// Write-once: a value is stored only while the field is still null, so later assignments are
	/// ignored; SetMemento gets past this by writing the field directly.
	/// </summary>
	public string MyCode
	{
		get { return _myCode;}
		set
		{
			if( _myCode == null )
			{
				_myCode = value;
			}
		}
	}

	public string FriendCode
	{
		get;
		set;
	}

	public int CoinsToSend
	{
		get;
		private set;
	}

	public void AddCoinsToSend( int quantity )
	{
		if( quantity > 0 )
		{
			CoinsToSend += quantity;
		}
	}

	/// <summary>
	/// Non-positive amounts are ignored, and there is no lower bound, so removing more than was
	/// added leaves a negative count.
	/// </summary>
	public void RemoveCoinsToSend( int quantity )
	{
		if( quantity > 0 )
		{
			CoinsToSend -= quantity;
		}
	}

	public void SetMemento( IMemento memento )
	{
		if( memento == null )
		{
			return;
		}

		PlayerMemento playerMemento = (PlayerMemento)memento;

		Id = playerMemento.Id;
		FacebookId = playerMemento.FacebookId;
		GoogleId = playerMemento.GoogleId;
		GameCenterId = playerMemento.GameCenterId;
		PlayerName = playerMemento.PlayerName;
		_myCode = playerMemento.MyCode;
		FriendCode = playerMemento.FriendCode;
		CoinsToSend = playerMemento.CoinsToSend;
		IsSetFriendCode = playerMemento.IsSetFriendCode;
		Has_IAP_Pug = playerMemento.Has_IAP_Pug;
		Has_IAP_Fox = playerMemento.Has_IAP_Fox;
		Has_IAP_Poodle = playerMemento.Has_IAP_Poodle;
		Has_IAP_York = playerMemento.Has_IAP_York;
		Elixir = playerMemento.Elixir;
		FreePets = playerMemento.FreePets;
	}

	public IMemento CreateMemento()
	{
		return new PlayerMemento( Id , FacebookId , GoogleId , GameCenterId , PlayerName , MyCode , FriendCode , CoinsToSend , IsSetFriendCode , Has_IAP_Pug , Has_IAP_Fox , Has_IAP_Poodle , Has_IAP_York , Elixir , FreePets );
	}
}
