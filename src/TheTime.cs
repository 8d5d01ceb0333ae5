using UnityEngine;

public class TheTime : MonoBehaviour {

    public static string fGetTime(System.TimeSpan value)
    {
        // Hours, when there are any, come before zero-padded minutes, as in 1:05:00; without hours
        // minutes are not zero-padded, so 2:05 stays 2:05.
        return (value.Hours > 0 ? value.Hours + (value.Minutes > 9 ? ":" : ":0") : string.Empty) + value.Minutes + (value.Seconds > 9 ? ":" : ":0") + value.Seconds;
    }
}
