using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Class using to show and control messages on the debug console
/// </summary>
public class Logger : MonoBehaviour
{
    private static DateTime currentDate;

    /// <summary>
    /// Logs go in a folder next to the data folder, above the build.
    /// </summary>
    private static string path                                      // Path to logging docs
    {
        get
        {
            return Application.dataPath + "/../Logs";
            // On mobile platforms we acn`t save data files, but on desctop we can give a possibility to player save them
        }
    }

    private static List<Log> logList = new List<Log>();             // List we using as database holder to logs

    /// <summary>
    /// fAddLog drops the oldest record once the list holds this many.
    /// </summary>
    private static int maxLogs = 10000;                             // Maximum count of logs player can save

    /// <summary>
    /// Function making current cllass unborn for changes scenes
    /// </summary>
    private void Awake()
    {
        // The logger stays alive across scene loads, so only one instance should ever be placed.
        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start ()
    {
        fPrepare();

        // Method checks debug console mesaages, called when message apapearing
        Application.logMessageReceived += HandleLog;
	}

    /// <summary>
    /// Method prepare game system for logging, making path to file and `Logger` current class able for
    /// directory exsisting checking 
    /// </summary>
    public static void fPrepare()
    {
        // The start of the session names the log file
        currentDate = DateTime.Now;

        // Mobile builds skip creating the folder.
        if (Status.isMobile)
        {
            return;
        }

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    /// <summary>
    /// Method adding lots to the logging documents
    /// </summary>
    /// <param name="key">Log identification (like Logs.ExitGame)</param>
    /// <param name="item">Log message or any data we want to handle</param>
    public static void fAddLog(string key, object item)
    {
        if (logList.Count >= maxLogs)
        {
            logList.RemoveAt(0);
        }

        logList.Add(new Log(DateTime.Now.ToString("HH:mm:ss"), key, item));
    }

    /// <summary>
    /// Method return string begining from message when the log was making
    /// </summary>
    /// <param name="key">Log identification</param>
    /// <returns></returns>
    public static object fGetLogItemOnStart(string key)
    {
        // Returns the earliest entry with this key, or the not-found result when there is none.
        for (int i = 0; i < logList.Count; i++)
        {
            if (logList[i].key == key)
            {
                return logList[i].item;
            }
        }

        return Exeptions.fLogNotFound(key);
    }

    /// <summary>
    /// Method return string ending with message when the log was making
    /// </summary>
    /// <param name="key">Log identification</param>
    /// <returns></returns>
    public static object fGetLogItemOnEnd(string key)
    {
        // Searches backward so the most recent entry with this key is returned.
        for (int i = logList.Count-1; i >= 0; i--)
        {
            if (logList[i].key == key)
            {
                return logList[i].item;
            }
        }

        return Exeptions.fLogNotFound(key);
    }

    /// <summary>
    /// Method saving game logs to the file
    /// </summary>
    public static void fSaveLogToFile()
    {
        // Only where fPrepare made the folder (not on mobile)
        if (!Directory.Exists(path))
        {
            return;
        }

        List<string> lines = new List<string>();
        for (int i = 0; i < logList.Count; i++)
        {
            lines.Add(logList[i].time + " " + logList[i].key + Logs.separator + logList[i].item);
        }

        File.WriteAllLines(path + "/Log_" + currentDate.ToString("yyyy-MM-dd_HH-mm-ss") + ".txt", lines);
    }

    /// <summary>
    /// Method alckways called when Unity`s message console appears
    /// </summary>
    /// <param name="logString">Message</param>
    /// <param name="stackTrace">Stack trace</param>
    /// <param name="type">Type</param>
    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        fAddLog(Logs.unityExeption, type + ": " + logString);
    }

    // Delete handeler when closing Unity app
    void OnApplicationQuit()
    {
        Application.logMessageReceived -= HandleLog;

        // Saving records to the file at the end before exit
        fSaveLogToFile();
    }

    // `Log` structure to store first occurrence of the events on the scene with message
    struct Log
    {
        public string time;
        public string key;
        public object item;

        public Log(string time, string key, object item)
        {
            this.time = time;
            this.key = key;
            this.item = item;
        }
    }
}
