/*
 * Static UI flags. WindowsController and Options_GUI set anyWindowsActive, and MainMenu checks it.
 */
using UnityEngine;

public class State : MonoBehaviour
{
    public static bool anyWindowsActive = false;
    public static int activeWindowCount = 0;

    public static bool anyWindowsOpen()
    {
        return anyWindowsActive;
    }

    public static float shadowPowerNow = 1f;

}
