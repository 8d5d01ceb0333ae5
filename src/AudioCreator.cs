/*
 * Creates the audio prefab on Awake unless an object already carries its clone name, since
 * Instantiate adds "(Clone)" to copies.
 */
using UnityEngine;

public class AudioCreator : MonoBehaviour
{
    public GameObject audioPrefab;

    private void Awake()
    {
        if(GameObject.Find(audioPrefab.name + "(Clone)") == null)
        {
            Instantiate(audioPrefab);
        }
    }
}
