/*
 * Finds the game window by its product-name title through user32, which works only on Windows, and
 * renames it to the localized title.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class WindowTitle : MonoBehaviour
{
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern System.IntPtr FindWindow(string lpClassName, string lpWindowName);
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern bool SetWindowText(System.IntPtr hwnd, string lpString);

    private void Start()
    {
        System.IntPtr windowPtr = FindWindow(null, Application.productName);
        SetWindowText(windowPtr, Localizator.fGetText("windowname_txt_premium"));
    }
}
