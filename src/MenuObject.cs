using UnityEngine;

public class MenuObject : MonoBehaviour
{
    public HiddenController HC;
    bool menuOpen;
    private void OnMouseDown()
    {
        // Keeps its own open flag, toggled on each click, apart from the controller's escape-key
        // toggle.
        menuOpen = !menuOpen;
        HC.fMenu(menuOpen);
    }
}
