/*
 * Renames its collider's object to "Border" on Awake and logs every trigger entry.
 */
using UnityEngine;

public class BorderController : MonoBehaviour
{
    public Collider collider;


    private void Awake()
    {
        collider.name = "Border";
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Stop!");
    }
}
