/*
 * A cleaning effect that starts its sound on Start and stops it in Close before destroying itself.
 * Closing runs each action in ClosingList in the order they were added.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CleanEffect : MonoBehaviour
{
	public CleanEffect() {
		ClosingList = new List<Action>();
	}

	public IList<Action> ClosingList
	{
		get;
		private set;
	}

	void Start()
	{
		GameLogic.SoundManager.Clean_FX.PlayFX();
	}

	public void Close()
	{
		GameLogic.SoundManager.Clean_FX.StopFX();
		Destroy(gameObject);
	}

	public void Closing()
	{
		foreach (Action action in ClosingList)
		{
			action();
		}
	}

}
