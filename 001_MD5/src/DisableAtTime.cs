/*
 * Deactivates its GameObject _time seconds after each enable, counting down by frame time; a _time
 * of zero or less never deactivates it.
 */
using UnityEngine;

public class DisableAtTime : MonoBehaviour {

    public float _time;

    float _count;

	void Start () {
	}

    void Update()
    {
        if ( _count > 0 )
        {
            _count -= UnityEngine.Time.deltaTime;
            if ( _count < 0 )
            {
                gameObject.SetActive(false); 
            }
        }
    }

    void OnEnable() {
        _count = _time;
    }
}
