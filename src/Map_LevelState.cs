/*
 * Map button for one level of the selected pack. When enabled, it shows the open or closed look
 * and the earned stars, and pointer events then swap its normal, hover and pressed sprites. Closed
 * levels do not react, and while another window is open only buttons marked windowButton do.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Map_LevelState : MonoBehaviour ,IPointerDownHandler, IPointerUpHandler,IPointerEnterHandler, IPointerExitHandler
{
    public Image currentImage, buttonImage;
    public Button currentButton, buttonButton;
    public int level;
    public MapData MAPDATA;
    bool open;

    [Header("Sprites")]
    public Sprite normal, hover, pressed, disable;
    public bool windowButton;
    bool onNormal, onHover, onPressed, onDisable;
    public Image[] starSprite = new Image[3];

    private void OnEnable()
    {
        // Both tables are indexed by the selected pack and this level, and they are reread each
        // time the button is enabled.
        open = Game.levelOpen[Game.packSelect, level];
        var stars = Game.levelStars[Game.packSelect, level];
        currentImage.sprite = open == false ? MAPDATA.levelClose : MAPDATA.levelOpen;
        // A level with 2 stars shows images 0 and 1 and hides image 2.
        for (int i = 0; i < 3; i++)
        {
            starSprite[i].enabled = stars > i;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (State.anyWindowsOpen() && !windowButton) return;
        if (!open) return;
        if (onDisable) return;
        AudioManager.fPlaySound(AudioKey.sound1);
        buttonImage.sprite = pressed;
        onPressed = true;
    }

    /// <summary>
    /// After release, the sprite returns to hover if the pointer is still over the button,
    /// otherwise to normal.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (State.anyWindowsOpen() && !windowButton) return;
        if (onDisable) return;
        if (!open) return;
        if (onHover)
            buttonImage.sprite = hover;
        else
            buttonImage.sprite = normal;
        onPressed = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (State.anyWindowsOpen() && !windowButton) return;
        if (onDisable) return;
        if (!open) return;
        if (onPressed)
            buttonImage.sprite = pressed;
        else
            buttonImage.sprite = hover;
        onHover = true;
    }

    /// <summary>
    /// Leaving does not check for open windows, so the hover look is cleared even while a window is
    /// open.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (onDisable) return;
        if (!open) return;
        buttonImage.sprite = normal;
        onHover = false;
    }
}
