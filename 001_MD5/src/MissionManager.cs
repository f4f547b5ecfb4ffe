/*
 * Keeps every mission by id and routes each incoming event only to the missions that listed it in
 * AcceptableEvents. It does this through a per-event subscriber table filled by the indexer's
 * setter. Enumeration yields missions sorted by Priority, and saving or restoring delegates to
 * each mission's own memento.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using FrozenFramework.Patterns;

public class MissionManager<T,U,R> : IOriginator,IEnumerable<IMission<T,U,R>>
{
	#region Members
	IDictionary<U,IList<IMission<T,U,R>>> 
		_subscriber=new Dictionary<U,IList<IMission<T,U,R>>>();
	#endregion

	#region Constructors
	public MissionManager()
	{
		// Instance is static per closed generic type, so each T, U, R combination allows one
		// manager; a second construction throws.
		if(MissionManager<T,U,R>.Instance!=null)
			throw new Exception("Não pode criar mais de um MissionManager.");
		MissionManager<T,U,R>.Instance=this;
		this.Missions=new Dictionary<T,IMission<T,U,R>>();
	}
	#endregion
	#region Privates
	IDictionary<T,IMission<T,U,R>>
		Missions {
		get;
		set;
	}
	public static MissionManager<T,U,R> Instance{get;private set;}
	#endregion Privates
	#region Properties
	public int TotalMissions
	{
		get{return Missions.Count;}
	}
	public int DoneMissions
	{
		get
		{
			int doneMissions=0;
			foreach(IMission<T,U,R> mission in Missions.Values)
			{
				if(mission.IsDone)
					doneMissions++;
			}
			return doneMissions;
		}
	}
	public float PercentageDone
	{
		// Ratio of done to total missions. For example, 3 of 12 gives 0.25; with no missions the
		// float division yields NaN.
		get{return (float)DoneMissions / (float)Missions.Count;}
	}
	public IMission<T,U,R> this[T id]
	{
		get{
			return this.Missions[id]; 
		}
		// Each assignment appends the mission to the list of every event it accepts; nothing here
		// removes entries.
		set{
			Missions[id]=value;
			foreach(U eventKey in value.AcceptableEvents)
			{
				if(!_subscriber.ContainsKey(eventKey))
					_subscriber[eventKey]=new List<IMission<T,U,R>>();
				_subscriber[eventKey].Add(value);
			}
		}
	}
	#endregion properties
	#region Public Methods
	public void Update(U eventType)
	{
		// An event that no mission subscribed to returns at once.
		if(!_subscriber.ContainsKey(eventType))
			return;
		IList<IMission<T,U,R>> subscriber=_subscriber[eventType];
		foreach(IMission<T,U,R> mission in subscriber)
		{
			mission.Update(eventType);
		}
	}
	#endregion Public Methods
	#region IEnumerable implementation
	public IEnumerator<IMission<T,U,R>> GetEnumerator ()
	{
		// OrderBy is stable, so missions with equal priority keep the dictionary's enumeration
		// order.
		var orderedMissions=this.Missions.OrderBy(p=>
		             p.Value.Priority
		);
		return (from p in orderedMissions
		         select p.Value).GetEnumerator();
	}
	#endregion
	#region IEnumerable implementation
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
	{
		return this.GetEnumerator();
	}
	#endregion
	
	#region IOriginator implementation
	public void SetMemento (IMemento memento)
	{
		// Saved entries whose id has no registered mission are skipped, and missions absent from
		// the memento keep their current state.
		MissionManagerMemento<T> managerMemento=memento as MissionManagerMemento<T>;
		foreach(KeyValuePair<T,IMemento> pair in managerMemento)
		{
			if(this.Missions.ContainsKey(pair.Key))
				this.Missions[pair.Key].SetMemento(pair.Value);
		}
	}
	public IMemento CreateMemento ()
	{
		var innerDictionary=new Dictionary<T,IMemento>();
		foreach(var mission in Missions)
			innerDictionary.Add(mission.Key,mission.Value.CreateMemento());
		return new MissionManagerMemento<T>(innerDictionary);
	}
	#endregion
}
