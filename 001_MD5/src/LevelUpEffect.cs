/*
 * Plays a level-up banner for queued pets one at a time, keeping each pet type and its callback in
 * two parallel queues. Start registers the effect on GameLogic and hides it off-camera. Enqueue
 * starts playback only when idle, and AnimationEnd hides the banner, runs the front callback, then
 * dequeues and plays the next entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpEffect : MonoBehaviour {

	public Queue<PetType> _petTypeQueue = new Queue<PetType>();
	public Queue<Action> _actionQueue = new Queue<Action>();
	
	void Start()
	{
		
		GameLogic.LevelUpEffect = this;
		transform.position = new Vector3(-3000, 0, -490); // 카메라에서 보기 힘든 곳에
		gameObject.SetActive(false);
	}
	
	public void Enqueue(PetType petType, Action callback)
	{
		_petTypeQueue.Enqueue(petType);
		_actionQueue.Enqueue(callback);
		if (!gameObject.activeInHierarchy) // 만약 꺼져있으면 실행한다. 아니면 알아서 실행될 것.
			Play();
	}
	
	void Play()
	{
		GameLogic.SoundManager.LevelUp_FX.StopFX();
		GameLogic.SoundManager.LevelUp_FX.PlayFX();
		
		gameObject.SetActive(true);
		// Pet types not listed keep whichever head frame was shown last.
		switch(_petTypeQueue.Peek())
		{
		case PetType.Fox:
			transform.FindChild("Head").GetComponent<PackedSprite>().PlayAnim("Fox");
			break;
		case PetType.Pug:
			transform.FindChild("Head").GetComponent<PackedSprite>().PlayAnim("Pug");
			break;
		case PetType.Puldo:
			transform.FindChild("Head").GetComponent<PackedSprite>().PlayAnim("Poodle");
			break;
		case PetType.York:
			transform.FindChild("Head").GetComponent<PackedSprite>().PlayAnim("York");
			break;
		}
		
		animation.Play();
		transform.position = new Vector3(0, 0, -490);
	}
	
	void AnimationEnd()
	{


		transform.position = new Vector3(-3000, 0, -490); // 카메라에서 보기 힘든 곳에
		gameObject.SetActive(false);
		
		// If a callback throws, both queues are emptied and the rest are dropped. Entries leave
		// the queues only after their callback succeeds.
		try {
		_actionQueue.Peek()();
		} catch
		{
			_petTypeQueue.Clear();
			_actionQueue.Clear();
			return;
		}
		
		_petTypeQueue.Dequeue();
		_actionQueue.Dequeue();
		
		if (_actionQueue.Count > 0)
		{
			Play();
		}
	}
	
}
