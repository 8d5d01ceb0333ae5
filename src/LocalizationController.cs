using UnityEngine;

/// <summary>
/// Class using to control all localized strings in the class
/// </summary>
public class LocalizationController : MonoBehaviour
{
    /// <summary>
    /// Each entry has its text set once in Awake, so later language changes do not update these.
    /// </summary>
    public LocalizationModule[] LM;         // Arrays of objects with keys we want to localize

    /// <summary>
    /// Method localizates all strings in game by specifie keys
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < LM.Length; i++)
        {
            if (LM[i].localizableText != null || LM[i].localizableMeshText != null)
            {
                LM[i].fLocalizeText();
            }
        }
    }
}
