// Stands in for the touch-gesture plugin's DragInfo: where a drag is (screen pixels) and how far it moved since the last step.
using UnityEngine;

public class DragInfo
{
    public Vector2 pos;
    public Vector2 delta;

    public DragInfo(Vector2 pos, Vector2 delta)
    {
        this.pos = pos;
        this.delta = delta;
    }
}
