/*
 * Hands the trophy definitions assigned to this object to TrophiesController when the scene
 * starts.
 */
using UnityEngine;

public class LoadTrophies : MonoBehaviour
{
    public TrophieData[] trophies;

    void Start()
    {
        TrophiesController.fPrepareTrophies(trophies);
    }
}
