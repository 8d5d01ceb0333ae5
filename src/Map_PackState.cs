/*
 * Sets up one pack icon on the map at start. A pack counts as open when its first level is open. A
 * newly opened pack plays its unlock animation once and then saves that the animation has been
 * shown. The icon shows the pack's number and star totals; for the selected pack it also places PS
 * at the icon's position, and hovering a closed pack shows its number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class Map_PackState : MonoBehaviour ,IPointerDownHandler, IPointerUpHandler,IPointerEnterHandler, IPointerExitHandler
{
    public Image currentImage;
    public Button currentButton;
    public TextMeshProUGUI packNumber, starCount, maxStarsCount,idPack;
    public MapData MAPDATA;
    public int pack;
    public RectTransform packSize;
    public PackState PS;
    public GameObject id_Pack;
    public Animator animator;
    public float animTime;

    bool open;

    void Start () {
        // Only the pack's first level decides whether the whole pack looks open.
        open = Game.levelOpen[pack, 0];

        if (open)
        {
            // levelPlayOpen records that the unlock animation has been shown; until it is set, the
            // animator runs, and fPlayed finishes it after animTime seconds.
            if (Game.levelPlayOpen[pack])
            {
                currentImage.sprite = MAPDATA.packOpen;
            }
            else
            {
                animator.enabled = true;
                Invoke("fPlayed", animTime);
            }
        }
        else
        {
            currentImage.sprite = MAPDATA.packClose;
        }
        // Open packs are drawn at 80 by 80, closed ones at 50 by 50.
        packSize.sizeDelta = open == true ? new Vector2(80, 80) : new Vector2(50, 50);

        if (pack == Game.packSelect)
        {
            // These packs pass 1 as the last argument; every other selected pack passes 0.
            if (pack == 6 || pack == 9||pack == 11 || pack == 17 || pack == 22 || pack == 23 || pack == 27 || pack == 34)
            {
                PS.fSetPosition(packSize.position.x, packSize.position.y, packSize.position.z, 1);
            }
            else
            {
                PS.fSetPosition(packSize.position.x, packSize.position.y, packSize.position.z,0);
            }
        }

        // Pack indices start at 0, but the label starts at 1.
        packNumber.text = open == true ? (pack + 1) + "" : string.Empty;

        // Every fourth pack (indices 3, 7, 11 and so on) shows a star total and maximum three
        // lower than the others, so with maxStars 30 that pack shows at most 27.
        if ((pack + 1) % 4 == 0)
        {
            var stars = GameSystems.fGetAllStars(pack);
            if (stars > Game.maxStars - 3)
            {
                stars = Game.maxStars - 3;
            }
            starCount.text = open == true ? stars.ToString() : string.Empty;
            maxStarsCount.text = open == true ? (Game.maxStars -3).ToString() : string.Empty;
        }
        else
        {
            starCount.text = open == true ? GameSystems.fGetAllStars(pack).ToString() : string.Empty;
            maxStarsCount.text = open == true ? Game.maxStars.ToString() : string.Empty;
        }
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

    /// <summary>
    /// Only closed packs react to hover, showing the select sprite and their 1-based number.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(open == false)
        {
            currentImage.sprite = MAPDATA.levelCloseSelect;
            id_Pack.SetActive(true);
            idPack.text = (pack + 1) + "";
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (open == false)
        {
            currentImage.sprite = open == true ? MAPDATA.packOpen : MAPDATA.packClose;
            id_Pack.SetActive(false);
            idPack.text = string.Empty;
        }
    }

    public void OnDisable()
    {
        
    }

    /// <summary>
    /// Marks the animation as shown and saves, so later visits show the open sprite directly.
    /// </summary>
    void fPlayed()
    {
        Game.levelPlayOpen[pack] = true;
        animator.enabled = false;
        currentImage.sprite = MAPDATA.packOpen;
        ProfilerSaver.fSaveLevels();
        ProfilerSaver.fSaveFile();
    }
}
