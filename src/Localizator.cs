using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

public static class Localizator
{
    private static Dictionary<string, string> text = new Dictionary<string, string>();

    /// <summary>
	/// Insure we have all urls to the files from localization
	/// </summary>
	public static void fSetLocalization()
    {
        // The table is rebuilt from scratch, so calling this again after a language change drops
        // the old strings.
        text = new Dictionary<string, string>();
        XmlDocument languageFile = new XmlDocument();
        // With no resolver, external entities and DTDs are never fetched.
        languageFile.XmlResolver = null;

        try
        {
            languageFile.Load(Application.dataPath +
                "/../Snow White Solitaire. Charmed Kingdom_Data/Resources/Localization/" + Status.language + @"/strings.xml");
        }
        catch
        {
            // If the file next to the build cannot be read, the copy bundled in Resources is used;
            // if that is missing too, asset is null and LoadXml throws.
            TextAsset asset = (TextAsset)Resources.Load("Localization/" + Status.language + "/strings");

            languageFile.LoadXml(asset.text);
        }

        XmlNodeList elements = languageFile.GetElementsByTagName("Row");
        for (int i = 0; i < elements.Count; i++)
        {
            // Each Row is read as its first child holding the key and its last child holding the
            // value, each with a text child.
            string key = elements[i].FirstChild.FirstChild.InnerText;

            // For duplicate keys the first one wins, and empty keys are ignored.
            if (text.ContainsKey(key) || key.Length < 1) { continue; }

            text.Add(key, elements[i].LastChild.FirstChild.InnerText);
        }
    }

    /// <summary>
    /// Get string by selected key
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string fGetText(string key)
	{
	    if (text.ContainsKey(key))
	    {
	        return text[key];
	    }
	    else
	    {
	        return "IExeption";
	    }
    }

    /// <summary>
    /// Localize string by key and replace some caracter
    /// </summary>
    /// <param name="key">localization id</param>
    /// <param name="symbol">caracter do you want to replace</param>
    /// <param name="replace">caracter do you want to insert</param>
    /// <returns></returns>
	public static string fGetRegexText(string key, string symbol, string replace)
	{
	    // symbol is inserted as a regex pattern and followed by an optional dot, so 'n' also
	    // matches 'n.' and regex metacharacters must be escaped.
	    return Regex.Replace(fGetText(key), "(" + symbol + @"\.?)", replace);
	}
}
