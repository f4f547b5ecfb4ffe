/*
 * Generic mission contract: T is the id type, U is the event type passed to Update and listed in
 * AcceptableEvents, and R is the reward type. Progress is CurrentValue against TargetValue, and it
 * extends IOriginator.
 */
#region

using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;

#endregion

public interface IMission<T, U, R> : IOriginator
{
    // Identification
    T Id { get; }
    String DisplayName { get; }
    Action MissionAccomplished { get; }

    //Update
    void Update(U eventType);

    // Comportement
    int Priority { get; }

    // Visible and Hide
    bool IsVisible { get; }
    void Hide();

    // Récompense
    float Reward { get; }
    R RewardType { get; }

    //Condition
    IList<U> AcceptableEvents { get; }
    float CurrentValue { get; }
    float TargetValue { get; }
    bool IsDone { get; }
    IList<IMissionDependency> Dependencies { get; set; }
}
