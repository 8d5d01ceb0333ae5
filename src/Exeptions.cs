/*
 * Builds log messages for a few failure cases, writes each to the Unity console at a severity
 * chosen by a prefix constant, and returns the full text to the caller.
 */
using UnityEngine;

public static class Exeptions
{
    const string message = "MESSAGE : ";
    const string warning = "WARNING! ";
    const string exeption = "ALERT! EXEPTION!! PROGRAM WAS FALL DOWN!!! ";

    public static string fCardTypeNotFound(string key)
    {

        // The key parameter is overwritten with the whole message, so the returned text is the
        // message and not the original key.
        key = warning + "CardType '" + key + "' not found. CardType.type will be set to 'N'";
        return fLog(Logs.cardTypeNotFound, key, warning);
    }

    public static string fLogNotFound(string key)
    {
        key = message + "Log '" + key + "' not found.";
        return fLog(Logs.logNotFound, key, message);
    }

    public static string fLevelNotFound(int[] packLevel)
    {
        // Expects packLevel to have at least two entries.
        string text = warning + "Level '" + "{" + packLevel[0] + "," + packLevel[1] + "}" + "' not found. Selected level will be set to {0,0}";
        return fLog(Logs.levelNotFound, text, warning);
    }


    /// <summary>
    /// type must be one of the three prefix constants, which selects Debug.Log, LogWarning or
    /// LogError; any other string logs nothing, but the text is still returned.
    /// </summary>
    private static string fLog(string logName, string text, string type)
    {
        switch(type)
        {
            case message:
                Debug.Log(text);
                break;

            case warning:
                Debug.LogWarning(text);
                break;

            case exeption:
                Debug.LogError(text);
                break;
        }

        return text;
    }
}
