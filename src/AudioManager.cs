/*
 * Plays keyed sound effects from one persistent object, which the static methods reach through
 * gate, and briefly ducks the music for a few keys. Awake must run before any play call, because
 * it fills the static sound list and each sound's base volume. The replay, refresh and stop
 * methods act on the single selected sound.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager gate;


    public AudioSound[] soundsUse;
    private static AudioSound[] sounds;

    private static AudioSound selected;

    private static float oldMusicVolume;

    private void Awake()
    {
        gate = this;
        sounds = soundsUse;

        for (int i = 0; i < soundsUse.Length; i++)
        {
            // The volume authored on each source becomes its base, so every play scales that base
            // by Options.soundVolume and the result does not compound.
            soundsUse[i].volume = soundsUse[i].source.volume;
        }

        DontDestroyOnLoad(gameObject);
    }

    private void fLoweSound()
    {
        // A nonzero saved volume means ducking is under way, so a second call neither lowers
        // further nor delays the 2.5 second restore; e.g. music at 0.8 drops to 0.24 and then
        // returns to 0.8.
        if (oldMusicVolume != 0)
        {
            return;
        }

        oldMusicVolume = Options.musicVolume;
        Options.musicVolume = oldMusicVolume * 0.3f;
        Invoke("fNormolizeSound", 2.5f);
    }

    private void fNormolizeSound()
    {
        Options.musicVolume = oldMusicVolume;
        oldMusicVolume = 0;
    }

    public static void fPlaySound(AudioKey key)
    {
        if (key == AudioKey.sound39 || key == AudioKey.sound40 || key == AudioKey.sound47)
        {
            gate.fLoweSound();
        }

        // Only the first sound with a matching key plays.
        foreach (AudioSound sound in sounds)
        {
            if (sound.key == key)
            {
                sound.source.volume = sound.volume * Options.soundVolume;
                sound.source.Play();
                break;
            }
        }
    }

    public void fPlaySoundReplay(AudioKey key)
    {
        // Stops the previous sound through fStop, which also ends a ducking at once.
        fStop();

        foreach (AudioSound sound in sounds)
        {
            if (sound.key == key)
            {
                sound.source.volume = sound.volume * Options.soundVolume;
                sound.source.Play();
                selected = sound;
                break;
            }
        }
    }

    public void fRefresh()
    {
        // Any error, such as no sound being selected yet, is ignored.
        try
        {
            selected.source.volume = selected.volume * Options.soundVolume;
        }
        catch
        {
        }
    }

    public void fReplay()
    {
        try
        {
            selected.source.volume = selected.volume * Options.soundVolume;
            selected.source.Play();
        }
        catch
        {
        }
    }

    public void fStop()
    {
        // A pending fNormolizeSound is cancelled, and the music comes back at once.
        CancelInvoke();
        if (oldMusicVolume != 0) fNormolizeSound();
        try
        {
            selected.source.Stop();
        }
        catch
        {

        }
    }
}
