/*
 * Each frame while it plays, keeps a particle effect centred on the sibling "Pet" mesh's bounds,
 * 10 units further along z.
 */
using UnityEngine;

public class StarEffect : MonoBehaviour
{
	private ParticleSystem _particleSystem;

	private void Start ()
	{
		_particleSystem = GetComponent<ParticleSystem>();
	}
	
	private void Update ()
	{
		if( _particleSystem.isPlaying )
		{
			Vector3 petPosition = transform.parent.FindChild( "Pet" ).GetComponent<SkinnedMeshRenderer>().bounds.center;
			transform.position = petPosition + new Vector3( 0f , 0f , 10f );
		}
	}
}
