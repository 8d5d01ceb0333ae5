using UnityEngine;

public class TheTime : MonoBehaviour {

    public static string fGetTime(System.TimeSpan value)
    {
        string s = string.Empty;

        // Hours are written with no separator before the minutes, and minutes are not zero-padded;
        // for example 2:05 stays 2:05.
        s += ((value.Hours > 0 ? value.Hours.ToString() : string.Empty)+value.Minutes + (value.Seconds > 9 ? ":" : ":0") + value.Seconds);

        return s;
    }
}
