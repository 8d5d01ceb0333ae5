/*
 * Follows the same persistence pattern as the level music player, but for the map, main menu and
 * trophies scenes, and plays its clips in a fixed order instead of at random.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Audio_MainMusick : MonoBehaviour
{
    public AudioSource source;
    public AudioClip[] clips;

    /// <summary>
    /// Index of the clip that the next fPlayNextClip call plays; its inspector value sets the first
    /// clip, e.g. with three clips and 2 the order is 2, 0, 1, 2.
    /// </summary>
    public int currentClip;

    private void Awake()
    {
        if (fNeededScene())
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    private void OnEnable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (fNeededScene())
        {
            return;
        }

        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
        Destroy(gameObject);
    }

    /// <summary>
    /// These are the scenes that keep this object; loading any other scene destroys it and ends the
    /// clip chain.
    /// </summary>
    private bool fNeededScene()
    {
        return (SceneManager.fActiveSceneIs(Scenes.map) || SceneManager.fActiveSceneIs(Scenes.mainMenu) ||
                 SceneManager.fActiveSceneIs(Scenes.trophies));
    }

    private void Start()
    {
        fPlayNextClip();
    }

    private void Update()
    {
        if (source.volume != Options.musicVolume)
        {
            source.volume = Options.musicVolume;
        }
    }

    private void fPlayNextClip()
    {
        // Plays the clips in order from currentClip, back to the first after the last, each
        // scheduling the next at its length.
        source.clip = clips[currentClip];
        currentClip = (currentClip + 1) % clips.Length;
        Invoke("fPlayNextClip", source.clip.length);
        source.Play();
    }
}
