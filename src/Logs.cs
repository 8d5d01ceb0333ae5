/*
 * Gives the fixed key strings under which records are filed by Logger.fAddLog and found again by
 * fGetLogItemOnStart and fGetLogItemOnEnd, which match keys with plain string equality, so the
 * same property must be passed when adding and when looking up. Every property returns a literal
 * and holds no state, and the texts are all distinct, which keeps records of different events
 * apart.
 */
using System;

/// <summary>
/// Structure containig events attached to the hot key
/// </summary>
public struct Logs
{
    // Method return log when click some of the buttins 
    public static string buttonDown
    {
        get { return "ButtonDown"; }
    }

    // Method return log when new scene is upload
    public static string loadScene
    {
        get { return "LoadScene"; }
    }
    
    public static string levelNotFound
    {
        get
        {
            return "LevelNotFound";
        }
    }

    public static string logNotFound
    {
        get
        {
            return "LogNotFound";
        }
    }
    
    public static string cardTypeNotFound
    {
        get { return "CardTypeNotFound"; }
    }
    
    public static string maxOpenLevel
    {
        // The saved text differs from the property name: records appear in the log file as
        // GetMaxOpenLevel, so searches of saved logs need this string, not the name.
        get { return "GetMaxOpenLevel"; }
    }
    
    public static string openNextLevel
    {
        get { return "OpenNextLevel"; }
    }    
    
    public static string openMaxWorld
    {
        get { return "OpenMaxWorld"; }
    }
    
    public static string worldBuyed
    {
        get { return "WorldWasBuyed"; }
    }
    
    public static string addMoney
    {
        get { return "AddMoney"; }
    }
    
    public static string addCombo
    {
        get { return "AddCombo"; }
    }
    
    public static string endCombo
    {
        get { return "EndCombo"; }
    }
    
    public static string validationResult
    {
        get { return "ValidationResult"; }
    }
    
    public static string cardCollected
    {
        get { return "CardCollected"; }
    }

    // Method return log when stars was given to player
    public static string getStars
    {
        // Written to the log as LevelStarsGetting rather than as the property's own name.
        get { return "LevelStarsGetting"; }
    }
    
    public static string activateBonus
    {
        get { return "ActivateBonus"; }
    }
    
    public static string useBonus
    {
        get { return "UsedBonus"; }
    }
    
    public static string useHero
    {
        get { return "UsedHero"; }
    }
    
    public static string playRandomClip
    {
        get { return "PlayRandomClip"; }
    }
    
    public static string playNextClip
    {
        get { return "PlayNextClip"; }
    }
    
    // Return log when method playing sounds from `AudioManager` class 
    public static string playSound
    {
        get { return "PlaySound"; }
    }
    
    public static string puzzleCompound
    {
        get { return "PuzzleCompound"; }
    }
    
    public static string instantiate
    {
        get { return "InstantiateObject"; }
    }
    
    public static string create
    {
        get { return "Create"; }
    }
    
    public static string load
    {
        get { return "Load"; }
    }
    
    public static string save
    {
        get { return "Save"; }
    }
    
    public static string elementRestored
    {
        get { return "DeletedElementRestored"; }
    }
    
    public static string profileDeleted
    {
        get { return "ProfileDeleted"; }
    }
    
    public static string pause
    {
        get { return "GameOnPause"; }
    }
    
    public static string fullScreen
    {
        get { return "FullScreen"; }
    }
    
    public static string switchCursor
    {
        get { return "SwitchCursor"; }
    }
    
    public static string exitGame
    {
        get { return "ExitGame"; }
    }
    
    public static string unityExeption
    {
        // Logger.HandleLog files every Unity console message under this key, with the item formed
        // as the log type, a colon and the message, such as Error: text.
        get { return "UnityExeption"; }
    }
    
    // String to divide events from method parameters
    public static string separator
    {
        // Not a key: fSaveLogToFile puts it between key and item on each line, so a record made at
        // 12:00:01 under ExitGame with item 1 is written as 12:00:01 ExitGame||1.
        get { return "||"; }
    }
}
