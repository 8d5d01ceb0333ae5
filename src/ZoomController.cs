using UnityEngine;

public class ZoomController : MonoBehaviour
{
    public static ZoomController gate;

    /// <summary>
    /// Static, so it survives scene loads: a zoom started before a load makes the next scene start
    /// zoomed in and zoom back out, and that zoom out clears it.
    /// </summary>
    public static bool isZoom = false;

    public ZoomTarget[] targets;

    public string key;

    public float time;

    public GameObject hiders;

    private void Awake()
    {
        gate = this;

        // Targets snap to their end position with no key before the zoom out starts in Start.
        if (isZoom)
        {
            for (int i = 0; i < targets.Length; i++)
            {
                targets[i].SetFinishPosition();
                targets[i].key = string.Empty;
            }
        }
    }

    void Start()
    {
        if (isZoom)
        {
            fZoom("-");
            isZoom = false;
        }
    }

    public void fZoom(string key)
    {
        isZoom = true;
        // Hiders cover the scene for the whole zoom time, which blocks input during the animation.
        fEnableHiders();
        Invoke("fDisableHiders", time);
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].SetSpeed();
            targets[i].isZoom = true;
            targets[i].key = key;
        }
    }

    private void fEnableHiders()
    {
        hiders.SetActive(true);
    }

    private void fDisableHiders()
    {
        hiders.SetActive(false);
    }

}
