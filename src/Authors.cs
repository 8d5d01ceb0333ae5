/*
 * Pages a block of credits text by sliding its transform. fNext and fBack move a target position
 * by one step and keep the page counter and the two buttons in step, and Update eases the text
 * toward that target every frame.
 */
using UnityEngine;

public class Authors : MonoBehaviour
{
    public Options_GUI OGUI;
    public GameObject pageText;
    public GUI_ButtonState next;
    public GUI_ButtonState back;
    public int maxPage;
    public Vector3 step;
    public float speed;

    private Vector3 finishPosition;

    int curentPage;

    private void Awake()
    {
        curentPage = 0;
        // The starting local position is where page 0 rests, so page n's target is this position
        // minus n × step.
        finishPosition = pageText.transform.localPosition;
    }

    void Start()
    {
        back.enabled = false;
    }


    void Update()
    {
        if (pageText.transform.localPosition != finishPosition)
        {
            // MoveTowards moves at most speed units per call, so how long a slide takes depends on
            // frame rate, and with speed 0 the text never moves.
            pageText.transform.localPosition = Vector3.MoveTowards(pageText.transform.localPosition, finishPosition, speed);
        }
    }

    public void fNext()
    {
        curentPage++;

        // Pressing past the last page restores the counter and returns without moving the target.
        if (curentPage > maxPage)
        {
            curentPage = maxPage;
            next.enabled = false;
            return;
        }

        if (curentPage == maxPage)
        {
            next.enabled = false;
        }

        // Measured from the old target, so a press during a slide stays on the step grid.
        finishPosition = finishPosition - step;
        back.enabled = true;

    }

    public void fBack()
    {
        curentPage--;
        if (curentPage < 0)
        {
            curentPage = 0;
            back.enabled = false;
            return;
        }
        else
        {
            if (curentPage == 0)
            {
                back.enabled = false;
            }
        }


        finishPosition = finishPosition + step;
        next.enabled = true;
    }

    public void fClose()
    {
        OGUI.fAuthors(false);
    }
}
