/*
 * Shows the tutorial page registered for the current level when help is on, otherwise it just
 * removes the input blocker. The chosen index is kept in page, and the next, back and close
 * buttons forward to that TutorialPage.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public GameObject blocker;
    public TutorialPage[] pages;
    public int[] level;
    public StoreController SC;
    int page;
    public void fStart()
    {
        // level and pages are parallel arrays, and the first matching level wins.
        for (int i = 0; i < level.Length; i++)
            if (Game.currentLevel == level[i] && Options.help)
            {
                pages[i].gameObject.SetActive(true);
                page = i;
                return;
            }
        blocker.SetActive(false);
    }
    public void fNext()
    {
        pages[page].fNext();
    }
    public void fBack()
    {
        pages[page].fBack();
    }
    public void fClose()
    {
        pages[page].fClose();
        blocker.SetActive(false);
    }

    public void fTutorStor()
    {
        // Opens the store first, then closes the page and the blocker.
        SC.fOpen();
        fClose();
    }

    void fFinish()
    {
    }
}
