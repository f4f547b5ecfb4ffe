/*
 * An icon that floats beside a pet, showing the frame whose index is the AttributeType's value and
 * restarting the talk sound. Reset attaches the pet. Update keeps the icon above the pet's mesh
 * and destroys it when the pet is gone or the lookup throws.
 */
using UnityEngine;

public class DesireEffect : MonoBehaviour
{
	private float _count = 1;
	private Pet _pet;

	public PackedSprite _psIcon;
	
	// Use this for initialization
	public void Reset (Pet pet, AttributeType attribute) {
		_pet = pet;
		
		// Height is 20 plus the top of the mesh bounds, scaled by the y scale of both the pet and
		// its child.
		float petHeight = 
			20 +
			_pet.transform.FindChild("Pet").GetComponent<SkinnedMeshRenderer>().localBounds.max.y // skinnedmesh
			* _pet.transform.localScale.y * _pet.transform.FindChild("Pet").localScale.y; // all scales
		
		transform.position = 
			_pet.transform.position
				+ new Vector3(30, petHeight, -30);
		
		_psIcon.PlayAnim((int)attribute);
		
		GameLogic.SoundManager.Talk_FX.StopFX();
		GameLogic.SoundManager.Talk_FX.PlayFX();
			
	}

	void Update()
	{
		
		// After one second, PopOut is played, and again on every later frame.
		if (_count > 0)
			_count -= Time.deltaTime;
		
		if (_count <= 0)
			animation.Play("PopOut");

		if (_pet == null)
		{
			Delete();
			return;
		}
		
		try
		{
			float petHeight = 
				20 +
				_pet.transform.FindChild("Pet").GetComponent<SkinnedMeshRenderer>().localBounds.max.y // skinnedmesh
				* _pet.transform.localScale.y * _pet.transform.FindChild("Pet").localScale.y; // all scales
		
			transform.position = 
				_pet.transform.position
					+ new Vector3(30, petHeight, -30);
		}
		catch
		{
			Delete();
		}

	}
	
	public void Delete()
	{
		Destroy(gameObject);
	}
	
}
