using UnityEngine;

public class TriggerEnter : MonoBehaviour
{
    /// <summary>
    /// True while the pointer is over this collider; Tongs releases a held lizard only then.
    /// </summary>
    public bool enter;
    private void Awake()
    {
        enter = false;
    }

    private void OnMouseEnter()
    {
        enter = true;
    }

    private void OnMouseExit()
    {
        enter = false;
    }
}
