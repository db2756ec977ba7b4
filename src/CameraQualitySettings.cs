/*
 * Records the current screen size, switches to fullscreen 800×500, and keeps the camera aspect
 * from the old size.
 */
using UnityEngine;

public class CameraQualitySettings : MonoBehaviour
{
    void Start()
    {
        float oranX = Screen.width;
        float oranY = Screen.height;

        Screen.SetResolution(800, 500, true);
        Camera.main.aspect = oranX / oranY;
    }
}
