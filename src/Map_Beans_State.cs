/*
 * Shows a pop-up with a sound once the pointer has rested half a second over this element, and
 * hides the pop-up at once when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Map_Beans_State : MonoBehaviour,IPointerDownHandler, IPointerUpHandler,IPointerEnterHandler, IPointerExitHandler
{
    public GameObject window_items;
    bool enter;

    /// <summary>
    /// Called by name through Invoke; it shows or hides the window according to enter.
    /// </summary>
    void Actived()
    {
        window_items.SetActive(enter);
        AudioManager.fPlaySound(AudioKey.sound52);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        enter = true;
        // Leaving cancels the call, so the window and its sound come only while the pointer stays.
        Invoke("Actived", 0.5f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        enter = false;
        CancelInvoke("Actived");
        window_items.SetActive(enter);
    }

    public void OnEnable()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnDisable()
    {
        
    }

}
