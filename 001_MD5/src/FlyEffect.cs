/*
 * Keeps a fly circling a pet. The holder sits 50 units above the pet while the child _fly swings
 * back and forth along local x and bobs in y. At each turn it flips between z 1 and -1, so it
 * passes in front of and behind the pet. It destroys itself once the pet is gone.
 */
using System;
using UnityEngine;

public class FlyEffect : MonoBehaviour
{
	
	const float _acc = 320;
	const float _resetSpeed = 200;
	public GameObject _fly;
	
	float _z = 1;
	float _count;
	float _speed = _resetSpeed;
	bool _skipZChange;
	Pet _pet;
	
	public void Reset(Pet pet) {
		_pet = pet;
	}
    
    void Update()
    {
	
		if (_pet == null)
		{
			Destroy(gameObject);
			return;
		}
		
		if (UnityEngine.Random.value < 0.001f) // 1000분의 1
			GameLogic.SoundManager.Fly_FX.PlayFX();
		
		try
		{
			transform.position = _pet.transform.position + new Vector3(0, 50, 0);
		}
		catch
		{
			return;
		}
		
		// Acceleration always points back toward x = 0. From the reset speed of 200 the fly stops
		// after 200/320 = 0.625 s, about 62.5 units out.
		int direction = _fly.transform.localPosition.x >= 0 ? -1 : 1;
		
		float prevSpeed = _speed;
		
		_speed += direction*_acc*Time.deltaTime;
		
		if (_fly.transform.localPosition.x < 0) // 왼쪽으로 갈 때
		{
			if (_fly.transform.localPosition.x + _speed*Time.deltaTime > 0) // 목표보다 더 가버릴 거면
			{
				_speed = _resetSpeed; // 다시 리셋
			}
		}

		if ( Math.Sign(prevSpeed) != Math.Sign(_speed) ) // 방향이 바뀌었을 때. 대충 왼쪽 끝, 오른쪽 끝 도착할 때. 그 순간 0이 되는 일은 없으리라..
		{
			if (_skipZChange)
			{
				_skipZChange = false;
			} else
			{
				_z *= -1;
			}
		}
		
		// Every 4π seconds, the next z flip is skipped.
		_count += Time.deltaTime;
		if (_count > 4*Mathf.PI)
		{
			_count -= 4*Mathf.PI;
			_skipZChange = true;
		}
		
		// Faces 180 degrees while moving right and 0 otherwise.
		int curAngle = _speed > 0 ? 180 : 0;
		if (_fly.transform.localEulerAngles.y != curAngle)
		{
			_fly.transform.localRotation = Quaternion.Euler(new Vector3(0,curAngle,0));
		}
		
		_fly.transform.localPosition = new Vector3(
			_fly.transform.localPosition.x + _speed*Time.deltaTime,
			20*Mathf.Sin(_count) + Mathf.Sin(_count*100),
			_z
		);
    }
}
