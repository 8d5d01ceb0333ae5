/*
 * Scrolls the map sideways by dragging or with the mouse wheel, keeping its x within min and max
 * and its y at 0; input is ignored while any window is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IPointerEnterHandler, IPointerExitHandler
{
    
    public float min, max, speed;
    public RectTransform map;
    float basePos;
    float endPos, startPos;
    bool move;
    public RectTransform[] pack; 
    public RectTransform windowState;
    /// <summary>
    /// The map starts at the negated x of windowState.
    /// </summary>
    void Start () {
        fSetPosition(-windowState.localPosition.x);
    }

    void OnMouseDown()
    {
        
    }

    void Update () {
        if (State.anyWindowsActive)
        {
            return;
        }
        if (Input.GetMouseButton(0))
        {
            if(move)
            {   
                endPos = Input.mousePosition.x;
                // A drag starts only after OnPointerDown on this element. The mouse offset is
                // scaled to a 1366-wide layout, so a 960-pixel drag on a 1920-pixel screen moves
                // the map 683 units.
                fSetPosition(basePos + (endPos - startPos) / Screen.width * 1366f);
            }
        }
        // Releasing the button anywhere ends the drag.
        if(Input.GetMouseButtonUp(0))
        {
            move = false;
        }
        if(Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            fSetPosition(map.anchoredPosition.x + Input.GetAxis("Mouse ScrollWheel") * speed);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }

    public void OnEnable()
    {

    }

    /// <summary>
    /// Remembers the map's x and the mouse's x so Update can move the map relative to where the
    /// drag began.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        move = true;
        basePos = map.anchoredPosition.x;
        startPos = Input.mousePosition.x;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
       
    }

    public void OnDisable()
    {
       
    }

    public void fSetPosition(float x)
    {
        map.anchoredPosition = new Vector2(Mathf.Clamp(x,min,max), 0);
    }
}
