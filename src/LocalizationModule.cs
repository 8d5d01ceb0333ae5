using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Class using to codify string by key from localization files using Unity`s `Text` and `TextMeshPro` classes
/// </summary>
[Serializable]
public class LocalizationModule
{
    public string key;                                  // Hot key
    public Text localizableText;                        // Game element using to display localized string
    public TextMeshProUGUI localizableMeshText;         // TextMeshPro text element
    public bool toLower;                                // Some language use different case (by this field we are defining should we use case in sentences)

    /// <summary>
    /// Method displaing string localizations on the screen using `Text` and `TextMeshPro` clsses
    /// </summary>
    public void fLocalizeText()
    {
        // A missing key returns Localizator's fallback string, which is then shown as is.
        string term = Localizator.fGetText(key);

        if (toLower)
        {
            // The flag is named toLower, but the text is turned to upper case.
            term = term.ToUpper();
        }
        
        // Localizing string using `TextMeshPro` class
        if (localizableMeshText)
        {
            localizableMeshText.SetText(term);
        }

        // Localizing string using `Text` class
        if (localizableText)
        {
            localizableText.text = term;
        }
    }
}
