/*
 * Holds a pet's stats as IAttribute objects keyed by AttributeType. Update applies a fixed list of
 * per-step decays scaled by dt. SetMemento restores saved values, then uses the shared TimeManager
 * to subtract decay for the minutes that passed and to add a random drop. CreateMemento and
 * SetMemento are the save/load pair, and the set of attributes is fixed in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FrozenFramework.Patterns;
using UnityEngine;

public class AttributeManager : IOriginator {

	public AttributeManager()
	{
		RegisterAttributes();
	}

	private IDictionary<AttributeType, IAttribute> Attributes { get; set; }

	private IList<AttributeChange> TimeAttibuteChanges { get; set; }

	/// <summary>
	/// Registers eleven entries, and Dictionary.Add throws if a type is added twice.
	/// HappinessAttribute reads the other entries back through this manager.
	/// </summary>
	private void RegisterAttributes()
	{
		Attributes = new Dictionary<AttributeType, IAttribute>();
		Attributes.Add(AttributeType.VitalForce, new Attribute(AttributeType.VitalForce, this));
		Attributes.Add(AttributeType.Hunger, new Attribute(AttributeType.Hunger, this));
		Attributes.Add(AttributeType.Thirst, new Attribute(AttributeType.Thirst, this));
		Attributes.Add(AttributeType.Cleaning, new Attribute(AttributeType.Cleaning, this));
		Attributes.Add(AttributeType.Fun, new Attribute(AttributeType.Fun, this));
		Attributes.Add(AttributeType.Obedience, new Attribute(AttributeType.Obedience, this));
		Attributes.Add(AttributeType.Health, new Attribute(AttributeType.Health, this));
		Attributes.Add(AttributeType.Sleepiness, new Attribute(AttributeType.Sleepiness, this));
		Attributes.Add(AttributeType.Pee, new Attribute(AttributeType.Pee, this));
		Attributes.Add(AttributeType.Poo, new Attribute(AttributeType.Poo, this));
		Attributes.Add(AttributeType.Happiness, new HappinessAttribute(AttributeType.Happiness, this));

		// Only these eight attributes decay, so Update never changes VitalForce, Health or
		// Happiness directly.
		TimeAttibuteChanges = new List<AttributeChange>();
		TimeAttibuteChanges.Add(new AttributeChange(AttributeType.Hunger, -0.005f));
		TimeAttibuteChanges.Add(new AttributeChange(AttributeType.Thirst, -0.007f));
		TimeAttibuteChanges.Add(new AttributeChange(AttributeType.Cleaning, -0.0005f));
		TimeAttibuteChanges.Add(new AttributeChange(AttributeType.Sleepiness, -0.002f));
		TimeAttibuteChanges.Add(new AttributeChange(AttributeType.Pee, -0.006f));
		TimeAttibuteChanges.Add(new AttributeChange(AttributeType.Poo, -0.0025f));
		TimeAttibuteChanges.Add(new AttributeChange(AttributeType.Fun, -0.003f));
		TimeAttibuteChanges.Add(new AttributeChange(AttributeType.Obedience, -0.0001f));
	}

    /// <summary>
    /// Throws KeyNotFoundException for any type not registered above, and so does the indexer.
    /// </summary>
    public IAttribute GetAttribute(AttributeType attributeType)
    {
        return Attributes[attributeType];
    }	
	
	public IAttribute this[AttributeType attributeType]
	{
		get
		{
			return Attributes[attributeType];
		}
	}

	public void Update(float dt)
	{
		foreach (AttributeChange attributeChange in TimeAttibuteChanges)
		{
			attributeChange.Change(this, dt);
		}
	}

	public void SetMemento(IMemento memento) {
		AttributeManagerMemento attributeManagerMemento = (AttributeManagerMemento) memento;
		TimeManager timeManager = GameLogic.Instance.TimeManager;
		foreach (KeyValuePair<AttributeType, float> pair in attributeManagerMemento)
		{
			Attributes[pair.Key].Value = pair.Value;
			// Decay for the elapsed time is applied only when it is above 0.1. For example, 0.005
			// per minute over 30 minutes gives 0.15, which is subtracted; over 10 minutes it gives
			// 0.05, which is skipped.
			if (timeManager.AttributeChangePerMinute.ContainsKey(pair.Key))
			{
				float change = timeManager.AttributeChangePerMinute[pair.Key] * timeManager.PassedMinutes;
				if (change > 0.1f)
				{
					Attributes[pair.Key].Value -= change;
				}
			}
			if (timeManager.MinuteToFullRandomChangeAttribute.ContainsKey(pair.Key)) {
				// Share of the full random range that has been reached, kept between 0 and 1. For
				// example, 60 of 120 minutes gives 0.5, so the value drops by up to 0.5 and is
				// then clamped to 0..1.
				float change = Mathf.Min(1, timeManager.PassedMinutes / timeManager.MinuteToFullRandomChangeAttribute[pair.Key]);
				if (change < 0) change = 0;
				float newValue = Attributes[pair.Key].Value + (-change) * UnityEngine.Random.value;
				if (newValue > 1) newValue = 1;
				if (newValue < 0) newValue = 0;
				Attributes[pair.Key].Value = newValue;
			}
		}
	}
	public IMemento CreateMemento()
	{
		return new AttributeManagerMemento(Attributes);
	}
}
