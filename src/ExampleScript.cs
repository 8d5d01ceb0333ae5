/*
 * Keeps its object alive across scene loads, turns RemoteLogger on or off from the remoteLogger
 * flag, then logs one test message per level.
 */
using UnityEngine;

public class ExampleScript : MonoBehaviour
{
    public bool remoteLogger = true;

    private void Awake()
    {
        Object.DontDestroyOnLoad(base.gameObject);
    }

    private void Start()
    {
        if (remoteLogger)
        {
            RemoteLogger.Enable();
        }
        else
        {
            RemoteLogger.Disable();
        }
        Debug.Log("Test - Log");
        Debug.LogWarning("Test - Warning");
        Debug.LogError("Test - Error");
    }
}
