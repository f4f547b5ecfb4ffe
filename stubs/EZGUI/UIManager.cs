// Stands in for EZ GUI's UIManager: the list of cameras the UI takes touches through.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public EZCameraSettings[] uiCameras = new EZCameraSettings[0];

    public void AddCamera(Camera cam, LayerMask mask, float depth, int index)
    {
        var cameras = new List<EZCameraSettings>(uiCameras);
        cameras.Insert(Math.Max(0, Math.Min(index, cameras.Count)), new EZCameraSettings { camera = cam, mask = mask, rayDepth = depth });
        uiCameras = cameras.ToArray();
    }

    public void RemoveCamera(int index)
    {
        var cameras = new List<EZCameraSettings>(uiCameras);
        cameras.RemoveAt(index);
        uiCameras = cameras.ToArray();
    }
}
