/*
 * A mission that completes when any pet reaches a training percentage for one TrainType. Update
 * ignores events outside AcceptableEvents. While the mission is not done, it sets CurrentValue to
 * the highest Percent among GameLogic.Instance.Pets, capped at TargetValue, and calls
 * MissionAccomplished on reaching the target. Progress and the hidden flag round-trip through
 * GenericMissionMemento, and visibility also requires every dependency to pass.
 */
using FrozenFramework.Patterns;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrainMission : IOriginator, IMission<MissionType, MissionEventType, RewardType>
{
    private TrainType TrainType { get; set; }

    public TrainMission(MissionType id, IGetValueMission<MissionType, MissionEventType, RewardType, string> displayNameHelper, TrainType trainType, float reward, RewardType rewardType, float targetValue, MissionEventType[] acceptableTypes, Action missionAccomplished)
    {
        Id = id;
        // Binds the helper to this mission so that DisplayName can read its Value.
        DisplayNameHelper = displayNameHelper; DisplayNameHelper.SetMission(this);
        Reward = reward;
        RewardType = rewardType;
        // Stored as a fraction, so a target of 75 becomes 0.75 and is compared with Percent on
        // that scale.
        TargetValue = targetValue / 100f;
        AcceptableEvents = acceptableTypes;
        MissionAccomplished = missionAccomplished;
        TrainType = trainType;
    }

    private bool _isHidden = false;

    #region IMission members

    private IGetValueMission<MissionType, MissionEventType, RewardType, string> DisplayNameHelper { get; set; }

    public void Update(MissionEventType missionEventType)
    {
        // Events are ignored once the mission is done, so MissionAccomplished fires only on the
        // event that first brings CurrentValue to the target.
        if (!IsDone && AcceptableEvents.Contains(missionEventType))
        {
            // Starts at 0, so with no pets, or all pets at 0 or below, CurrentValue becomes 0.
            float max = 0;
            foreach (Pet p in GameLogic.Instance.Pets)
            {
                float percent = p.Train[TrainType].Percent;
                if (max < percent)
                {
                    max = percent;
                }
            }

            // Capping makes CurrentValue exactly equal to TargetValue once any pet meets it, which
            // the == in IsDone relies on. A target of 0.75 with a best pet at 0.8 gives 0.75 and
            // completes; a best of 0.6 gives 0.6 and does not.
            CurrentValue = Mathf.Min(max, TargetValue);

            if (IsDone)
            {
                MissionAccomplished();
            }
        }
    }

    public MissionType Id { get; private set; }
    public string DisplayName { get { return DisplayNameHelper.Value; } }
    public Action MissionAccomplished { get; private set; }

    public int Priority { get { return IsDone ? -1 : 0; } }
    public bool IsVisible
    {
        get
        {
            // A null list means no dependencies; otherwise one failing IsOk hides the mission
            // whatever the hidden flag says.
            if (Dependencies != null)
            {
                foreach (IMissionDependency dep in Dependencies)
                {
                    if (!dep.IsOk) { return false; }
                }
            }
            return !_isHidden;
        }
    }

    public void Hide() { _isHidden = true; }

    public float Reward { get; private set; }
    public IList<MissionEventType> AcceptableEvents { get; private set; }

    public float CurrentValue { get; private set; }
    public float TargetValue { get; private set; }
    public bool IsDone { get { return CurrentValue == TargetValue; } }
    public IList<IMissionDependency> Dependencies { get; set; }
    public RewardType RewardType { get; private set; }

    #endregion

    #region IOriginator members

    public void SetMemento(IMemento memento)
    {
        GenericMissionMemento genericMemento = (GenericMissionMemento)memento;
        // A restored value equal to the target marks the mission done without calling
        // MissionAccomplished again.
        CurrentValue = genericMemento.CurrentValue;
        _isHidden = genericMemento.IsHidden;
    }

    public IMemento CreateMemento()
    {
        return new GenericMissionMemento(CurrentValue, _isHidden);
    }

    #endregion
}
