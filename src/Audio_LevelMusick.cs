/*
 * Keeps one music player alive across the level, map, dialogue, hidden and minigame scenes, plays
 * random clips back to back and sets the source volume to Options.musicVolume every frame. It
 * persists only if it was created in one of those scenes, and it destroys itself as soon as any
 * other scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Audio_LevelMusick : MonoBehaviour
{
    public AudioSource source;
    public AudioClip[] clips;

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

        // Unsubscribes before Destroy, so sceneLoaded keeps no handler for a destroyed object.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
        Destroy(gameObject);
    }

    private bool fNeededScene()
    {

        return (SceneManager.fActiveSceneIs(Scenes.level) || SceneManager.fActiveSceneIs(Scenes.map) || 
                 SceneManager.fActiveSceneIs(Scenes.dialogue) || SceneManager.fActiveSceneIs(Scenes.hidden) ||
                 SceneManager.fActiveSceneIs(Scenes.minigame));
    }

    private void Start()
    {
        fPlayRandomClip();
    }

    private void Update()
    {
        if (source.volume != Options.musicVolume)
        {
            source.volume = Options.musicVolume;
        }
    }

    private void fPlayRandomClip()
    {
        int ind = Random.Range(0, clips.Length);

        // A draw that repeats the current clip is redrawn by recursion unless there is only one
        // clip, and the next pick is scheduled for when this clip ends; clips must not be empty.
        if (source.clip != clips[ind] || clips.Length == 1)
        {
            source.clip = clips[ind];
            Invoke("fPlayRandomClip", source.clip.length);
            source.Play();
        }
        else
        {
            fPlayRandomClip();
        }
    }
}
