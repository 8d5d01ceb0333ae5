using UnityEngine;

/// <summary>
/// Drives the scene GUI's show and hide animations.
/// </summary>
public class HiddenPage : MonoBehaviour
{
    public Animator animator;


    private void Awake()
    {
        animator.Play("Hide_GUI");
    }
    public void fVeiwGUI()
    {
        animator.Play("Veiw_GUI");
        // Turns the animator off after the show clip so it stops overriding the GUI's values.
        Invoke("fDisableAnimation", 2);
    }
    public void fHideGUI()
    {
        // Re-enables the animator, because fVeiwGUI may have turned it off, and cancels a stop
        // fVeiwGUI still has pending, which would freeze the hide clip.
        CancelInvoke("fDisableAnimation");
        animator.enabled = true;
        animator.Play("Hide_GUI");
    }
    public void fHideGUIFinish()
    {
        CancelInvoke("fDisableAnimation");
        animator.enabled = true;
        animator.Play("Hide_GUI_Finish");
    }
    void fDisableAnimation()
    {
        animator.enabled = false;
    }
}
