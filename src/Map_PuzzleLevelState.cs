/*
 * Map button for the puzzle stop of the selected pack. When enabled, it shows the open or closed
 * look and, if open, either a question mark or a done mark, depending on whether the minigame for
 * the current background is finished. Pointer events swap its normal, hover and pressed sprites.
 * Closed buttons ignore them, and so does every button not marked windowButton while another
 * window is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Map_PuzzleLevelState : MonoBehaviour , IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Image currentImage;
    public Button currentButton;
    public GameObject buttonImageQuetion;
    public GameObject buttonImageDone;
    public int level;
    public MapData MAPDATA;
    public Image buttonImage;
    public Button buttonButton;
    bool open;

    [Header("Sprites")]
    public Sprite normal, hover, pressed, disable;
    public bool windowButton;
    bool onNormal, onHover, onPressed, onDisable;

    private void OnEnable()
    {
        open = Game.levelOpen[Game.packSelect, level];
        currentImage.sprite = open == false ? MAPDATA.levelClose : MAPDATA.levelOpen;
        // A locked puzzle hides both marks; an open one shows exactly one of them.
        if (open == true)
        {
            // The mark is read from the minigames table at GameSystems.fGetCurrentBack(), not from
            // this button's level.
            buttonImageQuetion.SetActive(!Game.minigames[GameSystems.fGetCurrentBack()]);
            buttonImageDone.SetActive(Game.minigames[GameSystems.fGetCurrentBack()]);
        }
        else
        {
            buttonImageQuetion.SetActive(false);
            buttonImageDone.SetActive(false);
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
    /// Exit skips the open-window check, so the hover look is cleared even while a window is open.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (onDisable) return;
        if (!open) return;
        buttonImage.sprite = normal;
        onHover = false;
    }
}
