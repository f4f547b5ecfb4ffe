/*
 * Accumulates step counts for incremental achievements and reports them to Google Play Game
 * Services. Init loads the saved counts, Add sums steps per achievement id in Data, and Push sends
 * every positive count through incrementAchievement, zeroes the entries it sent and saves. The
 * counts survive restarts as a base64 string in PlayerPrefs, written through the memento so Save
 * and Load handle the same key and step pairs. Call Init before Add, because loading overwrites
 * the in-memory count of every saved key.
 */
using System;
using System.IO;
using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;

/// <summary>
/// Achievement incremental helper.
/// </summary>
public class AchievementIncrementalHelper : IOriginator {
		
	/// <summary>
	/// The data.
	/// </summary>	
	private IDictionary<string,int> Data = new Dictionary<string, int>();
	
	/// <summary>
	/// Initializes a new instance of the <see cref="AchievementIncrementalHelper"/> class.
	/// </summary>
	public AchievementIncrementalHelper() {			
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init() {
		Load();		
	}
	
	/// <summary>
	/// Add the specified key and step.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='step'>
	/// Step.
	/// </param>
	public void Add( string key , int step ) {
		// A missing key starts at step, and later calls add to it, so Add(k,2) followed by
		// Add(k,3) leaves 5 until the next Push.
		if( !Data.ContainsKey( key ) ) {
			Data[key] = step;
		} else {
			Data[key] += step;	
		}
	}
	
	/// <summary>
	/// Push this instance.
	/// </summary>
	public void Push() {
		List<string> keys = new List<string>();
		foreach( KeyValuePair<string,int> kvp in Data ) {
			if( kvp.Value > 0 ) {
				Debug.Log( kvp.Key + " - " + kvp.Value );
				PlayGameServices.incrementAchievement( kvp.Key , kvp.Value );
				keys.Add( kvp.Key );
			}
		}

		// Zeroing waits until after the loop because writing to Data while enumerating it would
		// throw InvalidOperationException; the zeroed keys stay in Data and are saved.
		foreach( string key in keys ) {
			Data[ key ] = 0;
		}
		
		Save();		
	}
	
	/// <summary>
	/// Save this instance.
	/// </summary>
	public void Save() {
		AchievementIncrementalHelperMemento memento = (AchievementIncrementalHelperMemento) CreateMemento();		
		MemoryStream memoryStream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter( memoryStream );
		// Layout: the entry count, then for each entry a length-prefixed string followed by an
		// Int32. Load must read in this same order.
		writer.Write( memento.Keys.Length );
		for( int i = 0 ; i < memento.Keys.Length ; i++ ) {
			writer.Write( memento.Keys[i] );
			writer.Write( memento.Steps[i] );
		}
		writer.Flush();
		string saveGame = Convert.ToBase64String( memoryStream.ToArray() );
		PlayerPrefs.SetString( PlayerPrefsKeys.AchievementIncrementalHelper.ToString() , saveGame );
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Load this instance.
	/// </summary>
	private void Load() {
		string saveGame = PlayerPrefs.GetString( PlayerPrefsKeys.AchievementIncrementalHelper.ToString() , string.Empty );
		if( string.IsNullOrEmpty( saveGame ) ) {
			return;
		}
		
		byte[] bytes = Convert.FromBase64String( saveGame );		
		MemoryStream memoryStream = new MemoryStream( bytes );
		IDictionary<string,int> data = new Dictionary<string,int>();
		// Entries go into a local dictionary first, so a truncated or malformed payload returns
		// here without touching Data.
		try {
			BinaryReader reader = new BinaryReader( memoryStream );
			int count = reader.ReadInt32();
			for( int i = 0 ; i < count ; i++ ) {
				string key = reader.ReadString();
				data[key] = reader.ReadInt32();
			}
		} catch( Exception ) {
			return;
		}
		SetMemento( new AchievementIncrementalHelperMemento( data ) );
	}
	
	/// <summary>
	/// Sets the memento.
	/// </summary>
	/// <param name='memento'>
	/// Memento.
	/// </param>
	public void SetMemento( IMemento memento ) {
		AchievementIncrementalHelperMemento achievementIncrementalHelperMemento = (AchievementIncrementalHelperMemento) memento;
		for( int i = 0 ; i < achievementIncrementalHelperMemento.Keys.Length ; i++ ) {
			// Keys and Steps are read as parallel arrays, and keys absent from the memento keep
			// their current values.
			Data[achievementIncrementalHelperMemento.Keys[i]] = achievementIncrementalHelperMemento.Steps[i];
		}
	}
	
	/// <summary>
	/// Creates the memento.
	/// </summary>
	/// <returns>
	/// The memento.
	/// </returns>
	public IMemento CreateMemento () {
		return new AchievementIncrementalHelperMemento( Data );
	}	
}
