/*
 * Scrolls the object left at 10 units per second and moves the TempSprite's _xRef by the same
 * distance each frame.
 */
using UnityEngine;

public class HorizontalLoopMove : MonoBehaviour
{
    private TempSprite _parallaxSprite;
    
    private void Start()
    {
        _parallaxSprite = GetComponent<TempSprite>();
    }
    
    private void Update()
    {
        float dx = 10f * Time.deltaTime;
        transform.position += dx * Vector3.left;
        _parallaxSprite._xRef += - dx;
    }
}
