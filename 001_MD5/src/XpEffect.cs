/*
 * A flying XP token that GoToTarget launches toward a pet's head marker. Each frame it moves under
 * gravity; once it stops getting closer, it plays a sound, adds its quantity to that pet's XP and
 * destroys itself.
 */
using UnityEngine;

public class XpEffect : MonoBehaviour
{
	
	private PackedSprite _sprite;
	private Vector3 Gravity = new Vector3(0f, -400, 0f);
	
	private int Quantity
	{
		get;
		set;
	}
	
	private Vector3 Target
	{
		get;
		set;
	}
	
	
	private Vector3 Speed
	{
		get;
		set;
	}
	
	private PackedSprite Sprite
	{
		get
		{
			if (_sprite == null)
			{
				_sprite = transform.FindChild("Sprite").GetComponent<PackedSprite>();
			}
			return _sprite;
		}
	}
	
	private Pet Pet
	{
		get;
		set;
	}
	
	void Start () {
	}
	
	void Update () {
		DoTarget();
	}

	private void DoTarget()
	{
		float distance = Vector3.Distance(transform.position, Target);
		Speed += Gravity * Time.deltaTime;
		transform.position += Speed * Time.deltaTime;

		// A distance that no longer shrinks means the token has reached or passed its closest
		// point to the target.
		if (Vector3.Distance(transform.position, Target) >= distance) {
			GameLogic.SoundManager.Star_FX.StopFX();
			GameLogic.SoundManager.Star_FX.PlayFX();
		
			Pet.Level.XP += Quantity;
			
			Destroy();
		}
	}
	
	public void GoToTarget(int index, int quantity)
	{
		Pet = GameLogic.Instance.Pets[index];
		Quantity = quantity;
		Target = GameObject.Find("Head_"+index).transform.position;
		transform.localScale = transform.localScale*(1+0.5f*Random.value);
		transform.eulerAngles = new Vector3(0, 0, 360 * Random.value);
		transform.parent = null;
		transform.position = new Vector3(transform.position.x, transform.position.y, Target.z);
		int timeToReach = 1;
		Vector3 meanSpeed = Target - transform.position;
		// The launch speed lets gravity land the token on the target in one second, with a
		// vertical speed of dy + 200. For example, a target 100 units above starts at 300, then
		// after one second has risen 300 - 200 = 100 and is moving at -100.
		Speed = new Vector3(meanSpeed.x/timeToReach, meanSpeed.y/timeToReach - Gravity.y/2f*timeToReach, 0);
	}
	
	private void Destroy()
	{
		Destroy(gameObject);
	}
}
