/*
 * A findable object in the hidden scene; it registers with the controller in Start. Clicking it
 * either plays its animator and hides after time seconds, or swaps to finishImage and slides to
 * finishPosition. Both paths end with a single HC.fDone call. fLight shows the highlight for 5 s
 * when a hint points at it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HiddenObject : MonoBehaviour
{
    public HiddenController HC;
    public Animator animator;
    public GameObject light;
    public float time;
    public bool hide;
    public bool move;
    public Image image;
    public GameObject finishImage;
    public Vector3 finishPosition;
    public bool founded;
    void Start()
    {
        HC.fAdd(this);
        founded = false;
    }
    void Update()
    {
        if (move)
        {
            if ( transform.localPosition != finishPosition)
            {
                // The step is 10 units per frame and is not scaled by time. MoveTowards lands
                // exactly on the target, so the equality check ends the move and reports once.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, finishPosition, 10);
            }
            else
            {
                move = false;
                HC.fDone();
            }
        }
    }
    public void fClickHide()
    {
        founded = true;
        // Disabling the button keeps the object from being found twice.
        gameObject.GetComponent<Button>().enabled = false;
        light.SetActive(false);
        if (hide)
        {
            AudioManager.fPlaySound(AudioKey.sound11);
            animator.enabled=true;
            Invoke("fHide", time);
        }
        else
        {
            AudioManager.fPlaySound(AudioKey.sound35);
            image.enabled = false;
            finishImage.SetActive(true);
            move = true;
        }
    }
    public void fLight()
    {
        light.SetActive(true);
        Invoke("fLightHide", 5);
    }
    void fLightHide()
    {
        light.SetActive(false);
    }
    void fHide()
    {
        animator.enabled = false;
        gameObject.SetActive(false);
        HC.fDone();
    }
}
