/*
 * Holds the platform and feature flags. fSetPlatform reads the platform and language from a
 * Game.xml file beside the build, falling back to the Game resource. It then applies the
 * per-platform flags and, when not on mobile, turns cheats on only if a Cheats_on.txt file exists
 * next to the data folder.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public static class Status
{
    public static string platform = "windows";

    public static string language = "en";

    public static bool useLifes = false;

    public static bool isFreemium = false;

    public static bool isMobile = false;

    public static bool useTrophies = true;

    public static bool useCheats = true;

    public static bool showCheats = false;

    private static bool _onPause;
    public static bool onPause
    {
        get { return _onPause; }

        set { _onPause = value; }
    }

    public static void fSetPlatform()
    {
        fSetDifferences(false, false, false, true);

        XmlDocument xmlDoc = new XmlDocument();
        // With XmlResolver null, the document fetches no external entities or DTDs.
        xmlDoc.XmlResolver = null;

        try
        {
            xmlDoc.Load(Application.dataPath + "/../Snow White Solitaire. Charmed Kingdom_Data/Resources/Game.xml");
        }
        catch
        {
            TextAsset xmlText = (TextAsset)Resources.Load("Game");
            xmlDoc.LoadXml(xmlText.text);
        }

        // The file must begin with the root element itself. An XML declaration or comment first
        // would make this cast throw.
        XmlElement root = (XmlElement)xmlDoc.FirstChild;

        platform = root.GetAttribute("platform");
        language = root.GetAttribute("language");

        switch (platform)
        {
            case "windows":
                fSetDifferences(false, false, false, true);
                break;
            case "mac":
                fSetDifferences(false, false, false, true);
                break;
            default:
                // Platforms other than windows and mac turn trophies off. Every branch keeps
                // mobile false.
                fSetDifferences(false, false, false, false);
                break;
        }

        if (!isMobile)
        {
            if (File.Exists(Application.dataPath + "/../Cheats_on.txt"))
            {
                useCheats = true;
            }
            else
            {
                useCheats = false;
            }

            showCheats = useCheats;
        }
    }

    private static void fSetDifferences(bool lifes, bool freemium, bool mobile, bool trophies)
    {
        useLifes = lifes;
        isFreemium = freemium;
        isMobile = mobile;
        useTrophies = trophies;
        // fSetPlatform later overrides showCheats with the cheat-file result, since isMobile is
        // false after each of these calls.
        showCheats = !mobile;
    }
}
