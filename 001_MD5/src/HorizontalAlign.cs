/*
 * Shifts x once at start by 427 minus half of GameManager.ScreenWidth for Left, or by its negation
 * for Right. For example, a width of 1000 moves Left objects by -73 and Right objects by +73.
 */
using UnityEngine;

public class HorizontalAlign : MonoBehaviour {

    public HorizontalAlignType _horizontalAlignType;

	void Start () {

        float x = transform.position.x;

        switch (_horizontalAlignType)
        {
            case HorizontalAlignType.Left:
                { x += 427 - GameManager.ScreenWidth / 2f; break; }
            case HorizontalAlignType.Right:
                { x += -427 + GameManager.ScreenWidth / 2f; break; }
        }

        transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}
}
