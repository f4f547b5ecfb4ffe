/*
 * Scales a SmoothMoves sprite so one texture pixel matches one screen pixel.
 */
using UnityEngine;

using SmoothMoves;

public class SmoothMovesAdjust : MonoBehaviour {


	public bool _pixelPerfect = false;
	public bool _autoResize = false;
	public float _height;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Looks the component up again on every access.
	/// </summary>
	public SmoothMoves.Sprite Sprite { get { return GetComponent<SmoothMoves.Sprite>(); } }
	
	public void Refresh(bool doAutoResize)
    {
        Debug.Log("pet:" + Screen.height);
        if ((Application.platform != RuntimePlatform.WindowsEditor) && (Application.platform != RuntimePlatform.OSXEditor))
        {
            _height = Screen.height;
        }
        else
        {
            // The editor uses a fixed 480-pixel height instead of the game view size.
            _height = 480;
        }
        


		if(_pixelPerfect)
		{
			// World units per screen pixel, e.g. orthographic size 5 and height 480 give 10/480,
			// about 0.0208.
			float scale = ((2.0f * Camera.main.orthographicSize) / _height);
			Sprite.SetScale(new Vector2(scale, scale));
		}
	}
}
