// Stands in for EZ GUI's EZCameraSettings: a camera the UI takes touches through, its layer mask and ray depth.
using UnityEngine;

public class EZCameraSettings
{
    public Camera camera;
    public LayerMask mask;
    public float rayDepth;
}
