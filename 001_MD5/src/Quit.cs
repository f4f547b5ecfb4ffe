using UnityEngine;

public class Quit : MonoBehaviour {

    private float _wait = 1f;

	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
    
        _wait -= Time.deltaTime;
        if(_wait < 0f)
        {
            Application.Quit();
        }


	}
}
