/*
 * Spawns coin objects from a prefab under a parent at the given x and y with z forced to 0. It
 * activates each coin and keeps it in coins until the coin removes itself on arrival. The
 * one-argument overload uses a fixed cost of 5.
 */
using System.Collections.Generic;
using UnityEngine;

public class CointCreator : MonoBehaviour
{
    public static CointCreator gate;
    public List<GameObject> coins;
    public GameObject prefab;
    public GameObject parent;
    private void Awake()
    {
        gate = this;
    }

    public void fCreate(Vector3 startPosition)
    {
        GameObject GO = Instantiate(prefab);
        GO.transform.SetParent(parent.transform);
        GO.GetComponent<LevelCoin>().cost = 5;
        GO.transform.position = new Vector3(startPosition.x, startPosition.y, 0);
        GO.SetActive(true);
        coins.Add(GO);
    }

    public void fCreate(Vector3 startPosition, int cost)
    {
        GameObject GO = Instantiate(prefab);
        GO.transform.SetParent(parent.transform);
        GO.GetComponent<LevelCoin>().cost = cost;
        GO.transform.position = new Vector3(startPosition.x, startPosition.y, 0);
        GO.SetActive(true);
        coins.Add(GO);
    }
}
