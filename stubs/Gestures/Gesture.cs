// Stands in for the touch-gesture plugin's Gesture: the static gesture events, raised here by the driver
// from screen positions as the plugin raises them from touches.
using System;
using UnityEngine;

public static class Gesture
{
    /// <summary>Steps a driven drag is split into.</summary>
    private const int DragSteps = 5;

    public static event Action<Vector2> onShortTapE;
    public static event Action<Tap> onLongTapE;
    public static event Action<DragInfo> onDraggingE;
    public static event Action<DragInfo> onDraggingEndE;

    public static void RaiseShortTap(Vector2 screenPos)
    {
        if (onShortTapE != null)
        {
            onShortTapE(screenPos);
        }
    }

    public static void RaiseLongTap(Vector2 screenPos)
    {
        if (onLongTapE != null)
        {
            onLongTapE(new Tap(screenPos));
        }
    }

    /// <summary>Raises onDraggingE in even steps from one position to the other, then onDraggingEndE at the end.</summary>
    public static void RaiseDrag(Vector2 from, Vector2 to)
    {
        var delta = (to - from) * (1f / DragSteps);
        for (int i = 1; i <= DragSteps; i++)
        {
            if (onDraggingE != null)
            {
                onDraggingE(new DragInfo(from + delta * i, delta));
            }
        }
        if (onDraggingEndE != null)
        {
            onDraggingEndE(new DragInfo(to, new Vector2(0f, 0f)));
        }
    }

    /// <summary>Driver entry: drops every handler (the game never unsubscribes; a fresh scene in a test starts clean).</summary>
    public static void Reset()
    {
        onShortTapE = null;
        onLongTapE = null;
        onDraggingE = null;
        onDraggingEndE = null;
    }
}
