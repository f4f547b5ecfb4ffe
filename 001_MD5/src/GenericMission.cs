/*
 * Tracks in-game missions. Each mission counts matching events up to a target, fires a completion
 * callback and can also feed an achievement counter. GenericMission holds the counter and the
 * hidden flag, and asks IMissionDependency objects such as AnotherMissionsMD and MaxPetLevelMD
 * whether it may be shown. Its display text comes from an IGetValueMission helper. RawStringGVM
 * returns fixed text, while StepStringGVM formats a progress fraction and needs the mission handed
 * to it through SetMission. Progress and the hidden flag round-trip through GenericMissionMemento.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrozenFramework.Patterns;
using System;

public class AnotherMissionsMD:IMissionDependency
{
	public AnotherMissionsMD(params MissionType[] missionTypes)
	{
		MissionTypes=missionTypes;
	}
	IList<MissionType> MissionTypes{get;set;}
	#region IMissionDependency implementation
	public bool IsOk {
		get {
			// The dependency is met only when every listed mission is done. With no mission types
			// listed, the loop is skipped and it is met.
			foreach(MissionType missionType in MissionTypes)
			{
				if(!GameLogic.MissionManager[missionType].IsDone)
					return false;
			}
			return true;
		}
	}
	#endregion
	
}

public class MaxPetLevelMD:IMissionDependency
{
	public MaxPetLevelMD(int requiredMaxPetLevel)
	{
		RequiredMaxPetLevel=requiredMaxPetLevel;
	}
	int RequiredMaxPetLevel{get;set;}
	#region IMissionDependency implementation
	public bool IsOk {
		get {
			// Without a running GameLogic this reports false, so dependent missions stay
			// invisible.
			if(GameLogic.Instance==null)
				return false;
			return GameLogic.Instance.MaxPetLevel>=RequiredMaxPetLevel;
		}
	}
	#endregion
	
}

public class GenericMission:IOriginator,IMission<MissionType,MissionEventType,RewardType>
{
	bool _isHidden;
	string _achievementId;
	#region Privates
	IGetValueMission<MissionType,MissionEventType,RewardType,string> 
		DisplayNameHelper {
		get;
		set;
	}
	#endregion Privates
	#region Constructors
	public GenericMission(
		MissionType id
		,IGetValueMission<MissionType,MissionEventType,RewardType,string> displayNameHelper
		,float reward
		,RewardType rewardType
		,int targetValue
		,MissionEventType[] acceptableTypes
		,Action missionAccomplished)
	{
		Id=id;
		DisplayNameHelper=displayNameHelper;
		// The helper is bound before the remaining properties are set; StepStringGVM reads them
		// only later, when Value is requested.
		this.DisplayNameHelper.SetMission(this);
		Reward=reward;
		RewardType=rewardType;
		TargetValue=targetValue;
		AcceptableEvents=acceptableTypes;
		MissionAccomplished=missionAccomplished;
	}
	public GenericMission(
		MissionType id
		,IGetValueMission<MissionType,MissionEventType,RewardType,string> displayNameHelper
		,float reward
		,RewardType rewardType
		,int targetValue
		,MissionEventType[] acceptableTypes
		,Action missionAccomplished
		,string achievementId)
		:this(id,displayNameHelper,reward,rewardType,targetValue,acceptableTypes,missionAccomplished)
	{
		// With an achievement id, each accepted event also adds one to that achievement's
		// incremental counter.
		_achievementId=achievementId;
	}
	#endregion Constructors
	#region IMission implementation
	public void Update (MissionEventType missionEventType)
	{
		// Events are ignored once the mission is done, or when their type is not in
		// AcceptableEvents.
		if(!IsDone&&AcceptableEvents.Contains(missionEventType))
		{
			// Clamping keeps the counter at or below the target, so the exact equality in IsDone
			// holds. For a target of 3, the third accepted event sets 3, IsDone turns true and
			// MissionAccomplished runs once; later events fail the check above.
			CurrentValue=
				Mathf.Min(CurrentValue+1,TargetValue);
			if(_achievementId!=null)
				GameLogic.AchievementIncrementalHelper.Add(_achievementId,1);
			if(IsDone)
				MissionAccomplished();
		}
	}
	#endregion IMission implementation
	#region IWithPriority implementation
	public MissionType Id {
		get;
		private set;
	}
	#endregion IWithPriority implementation
	#region IMission implementation
	public string DisplayName {
		get {
			return this.DisplayNameHelper.Value;
		}
	}
	public System.Action MissionAccomplished {
		get;
		private set;
	}
	#endregion IMission implementation
	#region IMission implementation
	/// <summary>
	/// Done missions rank -1 and open ones rank 0, so an ascending sort lists completed missions
	/// first.
	/// </summary>
	public int Priority {
		get { return IsDone?-1:0; }
	}
	#endregion IMission implementation
	#region IMission implementation
	public bool IsVisible {
		get {
			// A null Dependencies list counts as none. Otherwise a single failing dependency hides
			// the mission, whatever Hide has done.
			if(Dependencies!=null)
				foreach(IMissionDependency dependency in Dependencies)
			{
				if(!dependency.IsOk)
					return false;
			}
			return !_isHidden;
		}
	}
	#endregion IMission implementation
	#region IMission implementation
	public void Hide ()
	{
		_isHidden=true;
	}
	#endregion IMission implementation
	#region IMission implementation
	public float Reward {
		get;
		private set;
	}
	#endregion IMission implementation
	#region IMission implementation
	public IList<MissionEventType> AcceptableEvents {
		get;
		private set;
	}
	#endregion IMission implementation
	#region IMission implementation
	public float CurrentValue {
		get;
		private set;
	}
	#endregion IMission implementation
	#region IMission implementation
	public float TargetValue {
		get;
		private set;
	}
	#endregion IMission implementation
	#region IMission implementation
	/// <summary>
	/// With a target of 0 the mission is done from the start, so Update never reaches the
	/// completion callback.
	/// </summary>
	public bool IsDone {
		get {
			return this.CurrentValue==this.TargetValue;
		}
	}
	#endregion IMission implementation
	#region IMission implementation
	public IList<IMissionDependency> Dependencies {
		get;
		set;
	}
	#endregion IMission implementation
	#region IMission implementation
	public RewardType RewardType {
		get;
		private set;
	}
	#endregion IMission implementation
	#region IOriginator implementation
	public void SetMemento (IMemento memento)
	{
		// The cast throws for any other memento type. Restoring sets the counter directly and
		// never invokes MissionAccomplished.
		GenericMissionMemento missionMemento=(GenericMissionMemento)memento;
		CurrentValue=missionMemento.CurrentValue;
		_isHidden=missionMemento.IsHidden;
	}
	public IMemento CreateMemento ()
	{
		return new GenericMissionMemento(CurrentValue,_isHidden);
	}
	#endregion IOriginator implementation

}
/// <summary>
/// Returns the text given at construction; SetMission is accepted and ignored.
/// </summary>
public class RawStringGVM:IGetValueMission<MissionType,MissionEventType,RewardType,string>
{
	public RawStringGVM(string v)
	{
		Value=v;
	}
	#region IGetValueMission implementation
	public void SetMission (IMission<MissionType, MissionEventType, RewardType> mission)
	{
	}
	public string Value {
		get;private set;
	}
	#endregion IGetValueMission implementation
	
}
public class StepStringGVM:IGetValueMission<MissionType,MissionEventType,RewardType,string>
{
	public StepStringGVM(string rawString)
	{
		RawString=rawString;
	}
	/// <summary>
	/// Starts at -1 so that the first read of Value formats, because -1 differs from a fresh
	/// counter of 0.
	/// </summary>
	private float
		_tempValue=-1;
	private string
		_tempText=string.Empty;
	#region Privates
	IMission<MissionType,MissionEventType,RewardType> 
		Mission {
		get;
		set;
	}
	string
		RawString {
		get;
		set;
	}
	#endregion Privates
	#region IGetValueMission implementation
	public void SetMission(IMission<MissionType,MissionEventType,RewardType> mission)
	{
		this.Mission=mission;
	}
	public string Value {
		get{
			// Only a change in CurrentValue causes the text to be rebuilt; otherwise the cached
			// string is returned.
			if(_tempValue!=Mission.CurrentValue)
			{
				// RawString holds a {0} placeholder that receives "current/target". For example,
				// "Feed {0}" with 2 of 5 done gives "Feed 2/5".
				_tempText=string.Format(RawString,
					string.Format("{0}/{1}",
					              Mission.CurrentValue,
					              Mission.TargetValue)
				);
				_tempValue=Mission.CurrentValue;
			}
			return _tempText;
		}
	}
	#endregion IGetValueMission implementation
}
