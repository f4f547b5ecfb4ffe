/*
 * Models how pet needs drain while the game is closed and schedules alerts for when supplies run
 * out. On save, CreateMemento turns each stored quantity into minutes left at the per-pet rate,
 * schedules a notification and records the current time. On load, SetMemento measures the minutes
 * since then and fills Consumed with the drain for all pets. CreatePeesAndPoos then turns that
 * drain into droppings. NumberOfPets and PetsNames must be set before either memento call.
 */
using System;
using System.Collections.Generic;
using FrozenFramework;
using FrozenFramework.Patterns;
using UnityEngine;

public class TimeManager : IOriginator
{
	/// <summary>
	/// Fraction of a full unit each pet uses per minute. Hunger at 1/2/24/60 empties in 2880
	/// minutes, while Pee and Poo at 1/24/60/60 build one unit every 86400 minutes.
	/// </summary>
	private readonly IDictionary<AttributeType , float> ConsumePerMinutePerPet;
	/// <summary>
	/// These two tables are read by AttributeManager; this class itself reads only ConsumePerMinutePerPet.
	/// </summary>
	public readonly IDictionary<AttributeType , float> AttributeChangePerMinute;
	public readonly IDictionary<AttributeType , float> MinuteToFullRandomChangeAttribute;

	public TimeManager()
	{
		ConsumePerMinutePerPet = new Dictionary<AttributeType , float>()
														 {
															 {AttributeType.Sleepiness, 1f/7f/24f/60f},
															 {AttributeType.Hunger, 1f/2f/24f/60f},
															 {AttributeType.Thirst, 1f/7f/24f/60f},
															 {AttributeType.Fun, 1f/7f/24f/60f},
															 {AttributeType.Pee, 1f/24f/60f/60f},
															 {AttributeType.Poo, 1f/24f/60f/60f},
														 };
		AttributeChangePerMinute = new Dictionary<AttributeType , float>()
														{
															{AttributeType.VitalForce, 100f/12f/60f/60f},
															{AttributeType.Obedience, 200f/24f/60f/60f},
														};
		MinuteToFullRandomChangeAttribute = new Dictionary<AttributeType , float>()
														{
															{AttributeType.Sleepiness, 4*60},
															{AttributeType.Hunger, 4*60},
															{AttributeType.Thirst, 4*60},
															{AttributeType.Fun, 4*60},
															{AttributeType.Health, 5*4*60},
															{AttributeType.Cleaning, 5*4*60},
															{AttributeType.Pee, 60},
															{AttributeType.Poo, 60},
														};
		HaveQuantity = new Dictionary<AttributeType , float>();
	}

	public float PassedMinutes { get; set; }

	public int NumberOfPets { get; set; }

	public List<string> PetsNames { get; set; }


	private IDictionary<AttributeType , float> HaveQuantity { get; set; }
	public IDictionary<AttributeType , float> Consumed { get; private set; }

	public void AddHaveQuantity( AttributeType attributeType , float quantity )
	{
		if( !HaveQuantity.ContainsKey( attributeType ) )
		{
			HaveQuantity[attributeType] = 0;
		}
		HaveQuantity[attributeType] += quantity;
	}

	/// <summary>
	/// Consumed must already exist, so this runs only after SetMemento. Each whole unit above 1
	/// takes one pass; for example, 3.4 Poo runs three times and leaves 0.4. A unit is spent even
	/// when no free cell is found, and nothing is placed for it.
	/// </summary>
	public void CreatePeesAndPoos()
	{
		while( Consumed[AttributeType.Poo] > 1 )
		{
			Consumed[AttributeType.Poo]--;
			Cell cell = Grid.Instance.RandomAvailableCell;
			if( cell != null && cell.IsAvailable )
			{
				IEnvironmentObject poo = (IEnvironmentObject)( (GameObject)GameObject.Instantiate( GamePrefabs.Instance._pooPrefab ) ).GetComponent( typeof( IEnvironmentObject ) );
				poo.MyTransform.parent = cell.Column.transform;
				// Depth comes from the grid at the cell's y plus the object's AdjustZDepth offset;
				// the pee below uses a fixed 25 instead.
				poo.MyTransform.position = cell.Position + new Vector3( 0f, 0f, Grid.Instance.ZDepth( cell.Position.y + poo.AdjustZDepth ) );
				poo.CellsUsedInGrid = new[] { cell };
				cell.EnvironmentObject = poo;
			}
		}

		while( Consumed[AttributeType.Pee] > 1 )
		{
			Consumed[AttributeType.Pee]--;
			Cell cell = Grid.Instance.RandomAvailableCell;
			if( cell != null && cell.IsAvailable )
			{
				IEnvironmentObject pee = (IEnvironmentObject)( (GameObject)GameObject.Instantiate( GamePrefabs.Instance._peePrefab ) ).GetComponent( typeof( IEnvironmentObject ) );
				pee.MyTransform.parent = cell.Column.transform;
				pee.MyTransform.position = cell.Position + new Vector3( 0f, 0f, Grid.Instance.ZDepth( cell.Position.y + 25f ) );
				pee.CellsUsedInGrid = new[] { cell };
				cell.EnvironmentObject = pee;
			}
		}
	}

	#region IOriginator

	public void SetMemento( IMemento memento )
	{
		HaveQuantity.Clear();
		var timeManagerMemento = (TimeManagerMemento)memento;
		// Measured in real time since the save, so the drain covers the whole absence. For
		// example, 120 minutes with 2 pets gives Hunger 120 × 2 / 2880 ≈ 0.083.
		PassedMinutes = (float)( DateTime.Now - timeManagerMemento.SaveTime ).TotalMinutes;
		Consumed = new Dictionary<AttributeType , float>();
		foreach( var keyValuePair in ConsumePerMinutePerPet )
		{
			Consumed.Add( keyValuePair.Key , ConsumePerMinutePerPet[keyValuePair.Key] * PassedMinutes * NumberOfPets );
		}
	}

	public IMemento CreateMemento()
	{
		// Notifications are on when the stored flag is 1, and a missing key counts as on.
		bool notificationMode = PlayerPrefs.GetInt( PlayerPrefsKeys.IsNotificationOn.ToString(), 1 ) == 1;
		// The first alert names a random pet, and the index advances after each alert so alerts
		// rotate through the names.
		int nameIndex = UnityEngine.Random.Range( 0 , PetsNames.Count );
		foreach( var keyValuePair in HaveQuantity )
		{
			// This is the time until the quantity runs out. For example, 0.5 Hunger with 1 pet
			// gives 0.5 × 2880 = 1440 minutes, scheduled at 86400 seconds. Zero pets gives
			// infinity or NaN, which the check below skips.
			float minutesToConsume = keyValuePair.Value / ConsumePerMinutePerPet[keyValuePair.Key] / NumberOfPets;

			UnityEngine.Debug.Log( keyValuePair.Key + " sera consumido em " + minutesToConsume + " minutos." );
			if( !float.IsInfinity( minutesToConsume ) && !float.IsNaN( minutesToConsume ) && minutesToConsume > 0 )
			{
				string title ;
				string text ;
				string tickerText;
				switch( keyValuePair.Key )
				{
					case AttributeType.Hunger:
						title = string.Format( Strings.Get( StringsKeys.Alert_Hunger ) , PetsNames[nameIndex] );
						text = Strings.Get( StringsKeys.Alert_NoHunger );
						tickerText = string.Format( Strings.Get( StringsKeys.Alert_Hunger ) , PetsNames[nameIndex] );
						break;
					case AttributeType.Thirst:
						title = string.Format( Strings.Get( StringsKeys.Alert_Thirst ) , PetsNames[nameIndex] );
						text = Strings.Get( StringsKeys.Alert_NoThirst );
						tickerText = string.Format( Strings.Get( StringsKeys.Alert_Thirst ) , PetsNames[nameIndex] );
						break;
					case AttributeType.Sleepiness:
						title = string.Format( Strings.Get( StringsKeys.Alert_Sleepiness ) , PetsNames[nameIndex] );
						text = Strings.Get( StringsKeys.Alert_NoSleepiness );
						tickerText = string.Format( Strings.Get( StringsKeys.Alert_Sleepiness ) , PetsNames[nameIndex] );
						break;
					case AttributeType.Fun:
						title = string.Format( Strings.Get( StringsKeys.Alert_Fun ) , PetsNames[nameIndex] );
						text = Strings.Get( StringsKeys.Alert_NoFun );
						tickerText = string.Format( Strings.Get( StringsKeys.Alert_Fun ) , PetsNames[nameIndex] );
						break;
					// Other attributes, such as Pee or Poo, get no alert and do not advance the
					// pet name.
					default:
						continue;
				}
				if( notificationMode )
				{
					GameManager.FrozenNotification.ScheduleNotification( (long)( minutesToConsume * 60 ) , title , text , tickerText , keyValuePair.Key.ToString() );
				}
				nameIndex = ( nameIndex + 1 ) % PetsNames.Count;
			}
		}
		return new TimeManagerMemento( DateTime.Now );
	}


	#endregion
}
