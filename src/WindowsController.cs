/*
 * Every frame, sets State.anyWindowsActive from whether any listed window object is active, so the
 * flag follows windows opened or closed elsewhere. The count stays in this object, and
 * State.activeWindowCount is not updated.
 */
using UnityEngine;

public class WindowsController : MonoBehaviour
{
    public GameObject[] windows;
    public ShadowController SC;

    private int activeWindowCount;
    private void fCheck()
    {
        activeWindowCount = 0;
        for (int a = 0; a < windows.Length; a++)
        {
            if (windows[a].active)
            {
                State.anyWindowsActive = true;
                activeWindowCount++;
            }
        }
        if (activeWindowCount == 0)
        {
            State.anyWindowsActive = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        fCheck();
    }
}
