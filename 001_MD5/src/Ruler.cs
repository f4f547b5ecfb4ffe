/*
 * Each frame pins its x to 367 minus half of GameManager.ScreenWidth, keeping y and z.
 */
using UnityEngine;

public class Ruler : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {

        transform.position = new Vector3(-GameManager.ScreenWidth / 2f + 367, transform.position.y, transform.position.z);
	
	}
}
