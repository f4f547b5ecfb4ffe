/*
 * A mission whose state is read live, not accumulated. It is done once
 * GameLogic.Instance.MaxPetLevel reaches TargetValue, so Update does nothing and
 * MissionAccomplished is stored but never called here. Visibility needs the mission to be unhidden
 * and the max pet level to be within one of the target. Only the hidden flag is restored from a
 * memento.
 */
using FrozenFramework.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ReachLevelMission : IOriginator, IMission<MissionType, MissionEventType, RewardType>
{
    public ReachLevelMission(MissionType id, string displayName, float reward, RewardType rewardType, int targetValue, Action missionAccomplished)
    {
        Id = id;
        DisplayName = displayName;
        Reward = reward;
        RewardType = rewardType;
        TargetValue = targetValue;
        // Starts empty and nothing here adds to it.
        AcceptableEvents = new List<MissionEventType>();
        MissionAccomplished = missionAccomplished;
    }

    private bool _isHidden = false;

    #region IMission members

    public void Update(MissionEventType eventType)
    {
    }

    public MissionType Id { get; private set; }
    public string DisplayName { get; private set; }
    public Action MissionAccomplished { get; private set; }

    public void Hide() { _isHidden = true; }

    public int Priority { get { return IsDone ? -1 : 0; } }
    /// <summary>
    /// With TargetValue 5 it shows from max pet level 4 on; Dependencies are not consulted here.
    /// </summary>
    public bool IsVisible { get { return !_isHidden && GameLogic.Instance.MaxPetLevel >= (TargetValue - 1); } }

    public float Reward { get; private set; }
    public RewardType RewardType { get; private set; }
    public IList<MissionEventType> AcceptableEvents { get; private set; }

    /// <summary>
    /// Reports 1 or 0 rather than a level, so the saved memento records only done or not done.
    /// </summary>
    public float CurrentValue { get { return IsDone ? 1 : 0; } }

    public float TargetValue { get; private set; }
    public bool IsDone { get { return GameLogic.Instance.MaxPetLevel >= TargetValue; } }
    public IList<IMissionDependency> Dependencies { get; set; }

    #endregion

    #region IOriginator members

    public void SetMemento(IMemento memento)
    {
        GenericMissionMemento genericMemento = (GenericMissionMemento)memento;
        // The saved CurrentValue is ignored because progress comes from the pet level.
        _isHidden = genericMemento.IsHidden;
    }

    public IMemento CreateMemento()
    {
        return new GenericMissionMemento(CurrentValue, _isHidden);
    }

    #endregion
}
