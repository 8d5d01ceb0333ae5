/*
 * Applies per-language layout overrides once, in Awake: only when Status.language equals the
 * language field does it set each property whose enable flag is on, leaving the rest as authored
 * in the scene.
 */
using UnityEngine;
using TMPro;

public class LocalizationTextUpdater : MonoBehaviour
{
    public string language;

    public bool enablePosition;
    public Vector3 position;

    public bool enableRotation;
    public Vector3 rotation;

    public bool enableSize;
    public Vector2 size;

    public bool enableTextSize;
    public TextMeshProUGUI text;
    public float textSize;

    /// <summary>
    /// Set object size on localizable language
    /// </summary>
	void Awake ()
    {
	    if (Status.language == language)
	    {
            if (enablePosition)
	        {
	            gameObject.transform.localPosition = position;
	        }

	        if (enableRotation)
	        {
                gameObject.transform.localEulerAngles = rotation;
            }

            if (enableSize)
	        {
	            // Needs a RectTransform on this object; GetComponent returns null otherwise, and
	            // setting sizeDelta then throws.
	            gameObject.GetComponent<RectTransform>().sizeDelta = size;
	        }

	        if (enableTextSize)
	        {
                text.fontSize = textSize;
	        }
	    }
	}
}
