/*
 * An effect whose private Delete destroys its own game object.
 */
using UnityEngine;

public class FixEffect : MonoBehaviour
{
	
	private void Delete ()
	{
		Destroy(gameObject);
	}
}
