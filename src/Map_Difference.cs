/*
 * Picks the mobile or the desktop panel sprite once at start, according to Status.isMobile.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_Difference : MonoBehaviour {
    public Image panelImage;
    public Sprite panelSprite, panelMobSprite;
    
    void Start ()
    {
        panelImage.sprite = Status.isMobile ? panelMobSprite : panelSprite;
    }
}
