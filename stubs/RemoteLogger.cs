// Stand-in for the third-party RemoteLogger, whose remote server can't be had here: while it is
// enabled, what Debug reports is forwarded to a local log (entries, and the standard error stream).
using System.Collections.Generic;
using UnityEngine;

public static class RemoteLogger
{
    public static List<string> entries = new List<string>();
    public static bool enabled { get; private set; }

    public static void Enable()
    {
        if (enabled) return;
        enabled = true;
        Application.logMessageReceived += fForward;
    }

    public static void Disable()
    {
        enabled = false;
        Application.logMessageReceived -= fForward;
    }

    static void fForward(string condition, string stackTrace, LogType type)
    {
        string line = type + ": " + condition;
        entries.Add(line);
        System.Console.Error.WriteLine("[remote log] " + line);
    }
}
