using UnityEngine;

public class HintObject : MonoBehaviour
{
    public HiddenController HC;

    /// <summary>
    /// Forwards a click on this collider to the controller's hint request.
    /// </summary>
    private void OnMouseDown()
    {
        HC.fHint();
    }
}
