/*
 * Steps through animation objects one at a time, showing only the one at curentIndex, and enables
 * the next and back buttons according to that position.
 */
using UnityEngine;

public class TutorialPage: MonoBehaviour
{
    public GameObject[] animation;
    public GameObject buttons;
    public bool buttonsOn;   
    public GUI_ButtonState next;
    public GUI_ButtonState back;
    int curentIndex;
    private void Awake()
    {
        // curentIndex is still 0 here, so the first animation is shown.
        fEnablePage(curentIndex);
        buttons.SetActive(buttonsOn);
    }
    void Start()
    {
        back.enabled = false;
        // With a single animation there is nothing to advance to, so next starts disabled as well
        // as back.
        if (animation.Length == 1)
        {
            next.enabled = false;
        }
    }
    public void fEnablePage(int value)
    {
        // An out-of-range index is swallowed by the catch after every animation has already been
        // hidden, which leaves none visible.
        try
        {
            for (int i = 0; i < animation.Length; i++)
            {
                animation[i].SetActive(false);
            }
            animation[value].SetActive(true);
        }
        catch { }
    }
    public void fNext()
    {
        curentIndex++;
        fEnablePage(curentIndex);
        fCheck();
    }
    public void fBack()
    {
        curentIndex--;
        fEnablePage(curentIndex);
        fCheck();
    }
    public void fClose()
    {
        gameObject.SetActive(false);
        buttons.SetActive(false);
    }
    public void fCheck()
    {
        // The buttons are toggled through their component's enabled flag: index 0 disables back
        // and the last index disables next.
        if (curentIndex == animation.Length - 1)
            next.enabled = false;
        else
            next.enabled = true;
        if (curentIndex == 0)
            back.enabled = false;
        else
            back.enabled = true;
    }
}
