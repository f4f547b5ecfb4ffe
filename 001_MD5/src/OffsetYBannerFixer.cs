/*
 * Raises the object by GameLogic.OffsetY once it starts.
 */
using UnityEngine;

public class OffsetYBannerFixer : MonoBehaviour 
{
	void Start () 
	{
        this.transform.position = this.transform.position + new Vector3(0.0f, GameLogic.OffsetY);
	}
}
