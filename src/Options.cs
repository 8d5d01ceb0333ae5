/*
 * Static option values shared across scenes, plus helpers that apply the full-screen and cursor
 * settings.
 */
using UnityEngine;

public class Options
{
    public static float musicVolume = 0.5f;
    public static float soundVolume = 0.5f;

    public static bool gameCursor = true;
    public static bool fullScreen = true;
    public static bool help = true;

    public static int faceSelected = 0;

    public static int backSelected = 0;

    public static void fSetFullScreen(bool b)
    {
        // The resolution is set to 1366×768 on every toggle, whatever the current size.
        Screen.SetResolution(1366, 768, b);
        fullScreen = b;
    }

    public static void fSetCursor()
    {
        if (gameCursor)
        {
            // Hotspot (0, 0) is the texture's top-left corner. Passing null restores the system
            // cursor.
            Cursor.SetCursor((Texture2D)Resources.Load("MainCursor"), new Vector2(0, 0), CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
        }
    }
}
