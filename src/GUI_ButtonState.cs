using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Swaps the button's sprite by pointer state; onPressed and onHover together decide which sprite
/// comes back after a release or re-entry.
/// </summary>
public class GUI_ButtonState : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, 
    IPointerExitHandler
{
    public Image buttonImage;      // Button image that will change his sprite component
    public Button buttonButton;                 // Button component

    [Header("Sprites")]
    public Sprite normal;
    public Sprite hover;
    public Sprite pressed;
    public Sprite disable;

    // Method `OnEnable` sets button`s state
    public void OnEnable()
    {
        // All three flags are cleared here because Unity calls OnDisable when the object is turned
        // off, which leaves onDisable true until the object is enabled again.
        onPressed = false;
        onHover = false;
        onDisable = false;

        if (buttonImage != null)
        {
            buttonImage.sprite = normal;
        }

        if (buttonButton != null)
        {
            buttonButton.interactable = true;
        }
    }
    
    /// <summary>
    /// Awake runs before the first OnEnable, so references filled here are ready when OnEnable
    /// resets the sprite.
    /// </summary>
    void Awake()
    {
        if (buttonImage == null)
        {
            buttonImage = GetComponent<Image>();
        }

        if (buttonButton == null)
        {
            buttonButton = GetComponent<Button>();
        }
    }
    
    public bool windowButton;       // Defines whether button will take effect when other windows are displayed

    private bool onNormal;          // Normal state
    private bool onHover;           // Hover state
    private bool onPressed;         // Pressed state
    private bool onDisable;         // Disable state
    
    // Method `OnPointerDown` changes button`s sprite
    public void OnPointerDown(PointerEventData eventData)
    {
        // We cannot click other buttons while an additional window is displayed
        if (State.anyWindowsOpen() && !windowButton) { return; }

        // We are not able to click the disabled button
        if (onDisable) { return; }

        // Play click sound
        AudioManager.fPlaySound(AudioKey.sound1);

        // Changing sprite on pressed
        buttonImage.sprite = pressed;
        // Kept so that leaving and re-entering while still held shows the pressed sprite again.
        onPressed = true;
    }

    // Method `OnPointerUp` changes button`s sprite
    public void OnPointerUp(PointerEventData eventData)
    {
        // We cannot click other buttons while an additional window is displayed
        if (State.anyWindowsOpen() && !windowButton) { return; }

        // We are not able to click the disabled button
        if (onDisable) { return; }
        
        // If pointer is on button returns hover sprite, else normal sprite
        if (onHover)
        {
            // Releasing over the button falls back to hover, and releasing outside falls back to
            // normal.
            buttonImage.sprite = hover;
        }
        else
        {
            buttonImage.sprite = normal;
        }

        // Setts button's state
        onPressed = false;
    }

    // This method will take effect, when mouse cursor came on the button
    public void OnPointerEnter(PointerEventData eventData)
    {
        // We cannot click other buttons while an additional window is displayed
        if (State.anyWindowsOpen() && !windowButton) { return; }

        // We are not able to click the disabled button
        if (onDisable) { return; }

        // If button was pressed will save this sprite when cursor entered on the button region
        if (onPressed)
        {
            buttonImage.sprite = pressed;
        }
        else
        {
            buttonImage.sprite = hover;
        }

        // Setts button's state
        onHover = true;
    }

    // This method will take effect, when mouse cursor leave the button
    public void OnPointerExit(PointerEventData eventData)
    {
        // We are not able to click the disabled button
        if (onDisable) { return; }

        // Returns normal button's sprite
        buttonImage.sprite = normal;
        // OnPointerExit has no open-window check, so the sprite always returns to normal even
        // while a window is shown.
        onHover = false;
    }

    /// <summary>
    /// Sets button sprite to disabled sprite.
    /// If button isn`t active then when setting state changes to not available, sometimes children objects become invalid
    /// </summary>
    public void OnDisable()
    {
        // buttonImage is not null-checked here, unlike in OnEnable, so it must be set by the time
        // the object is disabled.
        buttonImage.sprite = disable;
        
        onDisable = true;

        if (buttonButton != null)
        {
            buttonButton.interactable = false;
        }
    }
}
