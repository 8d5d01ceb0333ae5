/*
 * Trophy slot in the trophies room. On wake it shows its icon if trophy key is done. On hover it
 * fills a tooltip window with that trophy's name and description, unless TrophiesRoom pages are
 * sliding. Pointer exit hides the window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
public class TrophieObj: MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Each instance's Awake overwrites gate, so it ends up referring to the last slot woken.
    /// </summary>
    public static TrophieObj gate;
    public RectTransform rect;
    public GameObject window;
    public GameObject icon;
    public int key;
    Text _name;
    public TextMeshProUGUI name;
    Text _description;
    public TextMeshProUGUI description;
    private void Awake()
    {
        gate = this;
        // TrophiesController.trophies must already be prepared before this Awake, and key must be
        // a valid index into it.
        icon.SetActive(TrophiesController.fTrophieDone(key));
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (TrophiesRoom.move)
            return;

        name.text = TrophiesController.trophies[key].name;
        description.text = TrophiesController.trophies[key].description;
        window.SetActive(true);
        AudioManager.fPlaySound(AudioKey.sound52);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        window.SetActive(false);
    }

    public void OnEnable() {
    }
    public void OnPointerDown(PointerEventData eventData)
    {
      
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

     public void OnDisable() {
    }
}
