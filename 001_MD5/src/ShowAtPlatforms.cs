/*
 * Deactivates the object at start unless the running platform is listed in _showAt; a null or
 * empty list always hides it.
 */
using UnityEngine;

[AddComponentMenu("Frozen/Sprites/ShowAtPlatforms")]
public class ShowAtPlatforms : MonoBehaviour {

    public RuntimePlatform[] _showAt;


	// Use this for initialization
	void Start () {
        bool show = false;
        if(_showAt != null)
        foreach ( RuntimePlatform elem in _showAt)
        {
            if(elem == Application.platform)
            {
                show = true;
            }
        }
        if(!show)
        {
            this.gameObject.SetActive(false);
        }
        
	}

}
