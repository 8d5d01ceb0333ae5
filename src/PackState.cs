/*
 * Places the pack state window just above a given world point, shows only the state object at
 * index key, and scrolls the map through MapMove by the window's negated local x; key must be a
 * valid index.
 */
using UnityEngine;

public class PackState : MonoBehaviour
{
    public static PackState gate;


    public GameObject[] State;
    public RectTransform windowState;
    public MapMove MM;

    private void Awake()
    {
        gate = this;
    }

    public void fSetPosition(float x, float y , float z, int key)
    {
        windowState.position = new Vector3(x, y + 0.8f, z);
        for (int i = 0; i < State.Length; i++)
        {
            State[i].SetActive(false);
        }
        State[key].SetActive(true);
        MM.fSetPosition(-windowState.localPosition.x);
    }
}
