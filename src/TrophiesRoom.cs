/*
 * Slides a row of trophy pages horizontally. Next or previous shifts every page's target in
 * finishPosition by step_page, and FixedUpdate moves each page toward its target by speed units
 * per fixed step. The static move flag blocks TrophieObj tooltips during a slide, and the
 * pagination images mark the current page.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophiesRoom : MonoBehaviour
{
    public static bool move;
    public Vector2[] finishPosition;
    /// <summary>
    /// page_number_now is 1-based, so pagins is indexed with page_number_now - 1.
    /// </summary>
    private int page_number_now = 1;
    public float step_page;
    public float speed;
    public RectTransform[] pages;
    public Image[] pagins;
    public Sprite pagins_on;
    public Sprite pagins_off;
    public LoadingBar loading;
    private void Awake()
    {
        move = false;
        // Targets start at the pages' layout positions, so nothing moves until a page change.
        finishPosition = new Vector2[pages.Length];
        for (int i = 0; i < pages.Length; i++)
            finishPosition[i] = pages[i].anchoredPosition;
        pagins[page_number_now - 1].sprite = pagins_on;
    }

    void FixedUpdate()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i].anchoredPosition != finishPosition[i])
                pages[i].anchoredPosition = Vector2.MoveTowards(pages[i].anchoredPosition, finishPosition[i], speed);
            else
            {
                // move clears as soon as any page sits on its target. All pages shift by the same
                // step at the same speed, so they arrive on the same step.
                move = false;
            }

         }
    }

    public void fNextPage()
    {
        page_number_now++;
        // Clamps at the last page. With 3 pages, a fourth press restores 3 and returns before any
        // shift or indicator change.
        if (page_number_now > pages.Length)
        {
            page_number_now = pages.Length;
            return;
        }
        fChengePagin();
        for (int i = 0; i < pages.Length; i++)
            finishPosition[i] = new Vector2(finishPosition[i].x - step_page, finishPosition[i].y);
        move = true;
    }

    public void fPreviousPage()
    {
        page_number_now--;
        if (page_number_now < 1)
        {
            page_number_now = 1;
            return;
        }
        fChengePagin();
        for (int i = 0; i < pages.Length; i++)
            finishPosition[i] = new Vector2(finishPosition[i].x + step_page, finishPosition[i].y);
        move = true;
    }
    public void fBack()
    {
        loading.fLoad(Scenes.mainMenu);
    }
    void fChengePagin()
    {
        
        for (int i = 0; i < pagins.Length; i ++)
        {
            
            pagins[i].sprite = pagins_off;
        }
        pagins[page_number_now - 1].sprite = pagins_on;
    }
}
