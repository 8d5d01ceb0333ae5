/*
 * Wraps Unity's Input.GetKeyDown: true only in the frame the named key goes down.
 */
using UnityEngine;

public static class ButtonController
{
    public static bool fButtonDown(string key)
    {
        return Input.GetKeyDown(key);
    }
}
