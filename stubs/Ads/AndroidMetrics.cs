// Stand-in for the Android bridge that tells whether the device is a tablet: decided from the
// screen's size (the smaller side at least 600 pixels of the design screen).
using System;
using UnityEngine;

public static class AndroidMetrics
{
    public static bool IsTablet()
    {
        return Math.Min(Screen.width, Screen.height) >= 600;
    }
}
