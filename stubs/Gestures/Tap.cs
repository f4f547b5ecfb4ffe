// Stands in for the touch-gesture plugin's Tap: where a tap happened (screen pixels).
using UnityEngine;

public class Tap
{
    public Vector2 pos;

    public Tap(Vector2 pos)
    {
        this.pos = pos;
    }
}
