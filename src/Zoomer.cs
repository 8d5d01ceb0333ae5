/*
 * Scales the orthographic camera so the width of a design aspect ratio is kept on any screen, and
 * turns the camera off while the app lacks focus.
 */
using UnityEngine;

public class Zoomer : MonoBehaviour
{
    public static Zoomer gate;

    public Camera cam;

    public float orthographicSize;

    public float widthAspectRatio;

    public float heightAspectRatio;

    void Awake()
    {
        gate = this;

        float width = Screen.width;
        float height = Screen.height;

        float zoomAspectRatio = widthAspectRatio / heightAspectRatio;
        // With a 16:9 design, size 5 and a 4:3 screen: 1.778 × 5 / 1.333 ≈ 6.67. A narrower screen
        // therefore gets a taller view showing the same width.
        cam.orthographicSize = zoomAspectRatio * orthographicSize / (width / height);
    }

    void OnApplicationFocus(bool hasFocus)
    {
        cam.enabled = hasFocus;
    }
}
