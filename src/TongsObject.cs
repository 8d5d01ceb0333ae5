using UnityEngine;

public class TongsObject : MonoBehaviour
{
    public Tongs tongs;
    public int index;

    private void OnMouseDown()
    {
        // Passes its index, so the tongs know which entry in lizards was picked.
        tongs.fLizardClick(index);
    }
}
