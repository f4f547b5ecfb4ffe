/*
 * Raises the object by half of GameLogic.OffsetY and stretches it vertically to cover that offset.
 */
using UnityEngine;

public class OffsetYBannerGroundFixer : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
        this.transform.position = this.transform.position + new Vector3(0.0f, GameLogic.OffsetY/2.0f);
        // Example: sprite height 100, offset 20 gives scale 1.2.
        float heigthScale = 1.0f + GameLogic.OffsetY/this.GetComponent<PackedSprite>().height;
        this.transform.localScale = new Vector3(1, heigthScale, 1);
	}
}
