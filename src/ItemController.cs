/*
 * Drives one shop slot's objects from Game state. fCheckItem switches the close, disable, light
 * and table objects from heroOpen and boughtShopItem, and hovering shows a description window
 * after half a second. The wildcard slot takes its number from Const in Awake and shows its table
 * only while LevelCash.fCanAddWild allows another wildcard. Item 5 works as a switch once bought:
 * fActivate and fDeactivate set Game.activeItem and call CardStorage to light or deselect cards.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public int number;
    public GameObject enable;
    public GameObject disable;
    public GameObject close;
    public GameObject light;
    public GameObject table;
    public GameObject window_item;
    public bool isWildCard;

    private bool open;
    private bool bought;
    private bool enter = false;
    private void Awake()
    {
        // Done in Awake, so number already holds the wildcard value when fCheckItem first runs in
        // Start.
        if(isWildCard)
        {
            number = Const.wildCardsShopeValue;
        }
    }

    private void Start()
    {
        fCheckItem();

        if (number == 5)
        {
            if (Game.boughtShopItem[number])
            {
                if (!Game.activeItem)
                {
                    fDeactivate();
                }
                else
                {
                    fActivate();
                }
            }
        }
    }

    public void fActivate()
    {
        Game.activeItem = true;
        CardStorage.fLightCard();
        disable.SetActive(false);
    }

    public void fDeactivate()
    {
        Game.activeItem = false;
        CardStorage.fDeselectCards();
        disable.SetActive(true);
    }

    public void fCheckItem()
    {
        // The wildcard returns here, before boughtShopItem would be indexed with its negative
        // number.
        if (number == Const.wildCardsShopeValue && isWildCard)
        {
            if (LevelCash.fCanAddWild())
            {
                table.SetActive(true);
                open = true;
            }
            else
            {
                table.SetActive(false);
                open = false;
            }
            return;
        }

        // Numbers below heroOpen.Length need their hero open. Higher numbers always count as open,
        // so with 5 heroes, items 0–4 are gated and 5–6 are not.
        if (number < Game.heroOpen.Length)
        {
            if (Game.heroOpen[number])
            {
                close.SetActive(false);
                open = true;
            }
        }
        else
        {
            open = true;
        }

        if (Game.boughtShopItem[number])
        {
            if (number == 5)
            {
                if (!Game.activeItem)
                {
                    fDeactivate();
                }
                else
                {
                    fActivate();
                }
                light.SetActive(true);
            }
            else
            {
                disable.SetActive(false);
                light.SetActive(true);
            }
            table.SetActive(false);
            bought = true;
            return;
        }
        else if (open)
        {
            disable.SetActive(true);
            light.SetActive(false);
            table.SetActive(true);
        }
    }

    void Actived()
    {
        window_item.SetActive(enter);
        AudioManager.fPlaySound(AudioKey.sound52);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(!open && !isWildCard)
        {
            return;
        }
        enter = true;
        // Actived runs 0.5 s later and shows the window only if enter is still true, so a quick
        // pass over the slot shows nothing. The sound plays either way.
        Invoke("Actived", 0.5f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        enter = false;
        window_item.SetActive(enter);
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
