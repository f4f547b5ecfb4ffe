/*
 * Applies one Left or Right x shift, the same one HorizontalAlign uses, to this object's position
 * and to both vectors of every step in the attached UIPanel's transitions, so the transition
 * targets move with the panel.
 */
using UnityEngine;

public class HorizontalTransitionAlign : MonoBehaviour {

    public HorizontalAlignType _horizontalAlignType;

	void Start () {

        UIPanel p = gameObject.GetComponent<UIPanel>();
        foreach (EZTransition trans in p.Transitions.list)
        {
            foreach (AnimParams param in trans.animParams)
            {
                // Start runs once per component, so each stored vector is shifted only once.
                param.vec = GetAdjusted(param.vec);
                param.vec2 = GetAdjusted(param.vec2);
            }
        }

        transform.position = GetAdjusted(transform.position);
    }

    Vector3 GetAdjusted(Vector3 v)
    {
        float x = v.x;

        switch (_horizontalAlignType)
        {
            case HorizontalAlignType.Left:
                { x += 427 - GameManager.ScreenWidth / 2f; break; }
            case HorizontalAlignType.Right:
                { x += -427 + GameManager.ScreenWidth / 2f; break; }
        }

        return new Vector3(x, v.y, v.z);
    }
}
