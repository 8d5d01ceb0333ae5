using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Links a language key to the built-in logo sprite for that language.
/// </summary>
[System.Serializable]
public class Logo
{
    public string key;                              // Language key as a name for logo image
    public Sprite image;
}

/// <summary>
/// Class controling logos to define from where were taken them as input. Use image from local folder near to game if
/// found them or take from game itself
/// </summary>
public class LogoController : MonoBehaviour
{
    public Logo[] logos;                            // Array with all logos possibe to play in this game
    public Image image;

    /// <summary>
    /// Choose logo using selected laguage.
    /// </summary>
    void Awake()
    {
        // Get logo from game
        for (int i = 0; i < logos.Length; i++)
        {
            // The loop does not stop at a match, so when keys repeat the last matching entry wins.
            if (logos[i].key == Status.language)
            {
                image.sprite = logos[i].image;
            }
        }

		// Replace logo from local folder, if these exsist
        StartCoroutine(fLoadLogo());
    }

    /// <summary>
    /// Method replace logo if these exsist in local language directory
    /// </summary>
    private IEnumerator fLoadLogo()
	{
		// The path is built relative to the data folder, the same one Localizator reads from.
		if (Directory.Exists(Application.dataPath + "/../Snow White Solitaire. Charmed Kingdom_Data/Resources/Localization/" + Status.language + "/"))
		{
			WWW www;

			string path = Application.dataPath + "/../Snow White Solitaire. Charmed Kingdom_Data/Resources/Localization/"
				+ Status.language + "/gameLogo.png";

			if (File.Exists(path))
			{
				// The texture is read once the request has finished, and the request is then released.
				www = new WWW("file:///" + path);
				yield return www;
				// The pivot is the bottom-left corner at 10 pixels per unit.
				image.sprite = Sprite.Create(www.texture, new Rect(0.0f, 0.0f, www.texture.width, 
					www.texture.height), new Vector2(0, 0), 10.0f);
				www.Dispose();
			}
		}
	}
}
