/*
 * Tests the one audio object that a scene's creator builds from a prefab. It must stay
 * AudioManager.gate across scene loads and play each key at its source volume times
 * Options.soundVolume. A ducking key lowers the music for a while. The second test checks that the
 * menu and level music walk their clips in order and live only in their own scenes.
 */
using UnityEngine;
using Xunit;
using Unity = UnityEngine.SceneManagement.SceneManager;

public class SoundTests : Play
{
    static AudioClip fClip(string name, float length) { return new AudioClip { name = name, length = length }; }

    static AudioSound fSound(GameObject parent, AudioKey key, float volume)
    {
        GameObject go = new GameObject(key.ToString());
        go.transform.SetParent(parent.transform);
        AudioSource source = go.AddComponent<AudioSource>();
        source.volume = volume;
        return new AudioSound { key = key, source = source };
    }

    /// <summary> The audio prefab: two click sounds (the first one plays), a ducking key and sound1, at half volume </summary>
    internal static GameObject fAudioPrefab()
    {
        return Host.fPrefab(() =>
        {
            GameObject go = new GameObject("Audio");
            go.AddComponent<AudioManager>().soundsUse = new[] { fSound(go, AudioKey.click, 0.8f), fSound(go, AudioKey.click, 1f),
                fSound(go, AudioKey.sound39, 0.5f), fSound(go, AudioKey.sound1, 0.5f) };
            return go;
        });
    }

    static Audio_LevelMusick fLevelMusic(params AudioClip[] clips)
    {
        Audio_LevelMusick m = new GameObject("Music").AddComponent<Audio_LevelMusick>();
        m.source = m.gameObject.AddComponent<AudioSource>();
        m.clips = clips;
        return m;
    }

    [Fact]
    public void TheOneAudioObjectPlaysSoundsByKeyAndDucksTheMusic()
    {
        GameObject prefab = fAudioPrefab();
        Audio_LevelMusick music = null;
        Host.fRegisterScene(Scenes.map, () =>
        {
            new GameObject("Creator").AddComponent<AudioCreator>().audioPrefab = prefab;
            music = fLevelMusic(fClip("x", 9));
        });
        Unity.LoadScene(Scenes.map);
        Host.fFrame();
        // The instance from the first load must still be the gate after the game's own reload, so
        // the creator running again does not replace it.
        AudioManager audio = AudioManager.gate;
        SceneManager.fLoadScene(Scenes.map);
        Host.fFrame();
        Assert.Same(audio, AudioManager.gate);

        // Sources come in the order fAudioPrefab made them: s[0] and s[1] are the clicks at 0.8
        // and 1, s[2] is sound39 and s[3] is sound1, both at 0.5.
        AudioSource[] s = audio.GetComponentsInChildren<AudioSource>();
        Options.soundVolume = 0.5f;
        Options.musicVolume = 0.8f;
        AudioManager.fPlaySound(AudioKey.click);
        Assert.True(s[0].isPlaying);
        Assert.False(s[1].isPlaying);
        // 0.4 is the first click's own 0.8 times the sound volume 0.5, and the second click source
        // stays silent.
        Assert.Equal(0.4f, s[0].volume, 4);

        AudioManager.fPlaySound(AudioKey.sound39);
        Host.fRun(1f);
        AudioManager.fPlaySound(AudioKey.sound39);
        Host.fFrame();
        // Ducking lowers the stored music volume itself, from 0.8 to 0.24, three tenths of it, and
        // the level music source follows.
        Assert.Equal(0.24f, Options.musicVolume, 4);
        Assert.Equal(0.24f, music.source.volume, 4);
        // 1.6 s after the second ducking sound, the music is back at 0.8.
        Host.fRun(1.6f);
        Assert.Equal(0.8f, music.source.volume, 4);
        AudioManager.fPlaySound(AudioKey.sound39);
        Host.fRun(1f);
        SceneManager.fLoadScene(Scenes.map); // a scene change within the ducking brings the music back
        Host.fRun(0.05f);
        Assert.Equal(0.8f, music.source.volume, 4);
        AudioManager.fPlaySound(AudioKey.sound39); // and a later sound ducks it again
        Host.fFrame();
        Assert.Equal(0.24f, music.source.volume, 4);

        audio.fPlaySoundReplay(AudioKey.sound1); // a replayed sound ends the ducking too
        Assert.Equal(0.8f, Options.musicVolume, 4);
        audio.fPlaySoundReplay(AudioKey.sound39);
        // Replaying sound39 leaves sound1's source, s[3], stopped.
        Assert.False(s[3].isPlaying);
        audio.fStop();
        Assert.False(s[2].isPlaying);
        Options.soundVolume = 0.3f;
        audio.fReplay();
        Assert.True(s[2].isPlaying);
        // 0.15 is sound39's 0.5 times the new sound volume 0.3. fRefresh below recomputes it as
        // 0.5 times 0.6, which is 0.3.
        Assert.Equal(0.15f, s[2].volume, 4);
        Options.soundVolume = 0.6f;
        audio.fRefresh(); // the sound slider
        Assert.Equal(0.3f, s[2].volume, 4);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void EachMusicChainsItsClipsAndKeepsToItsScenes()
    {
        Audio_MainMusick main = null;
        Audio_LevelMusick level = null;
        Host.fRegisterScene(Scenes.mainMenu, () =>
        {
            main = new GameObject("Main").AddComponent<Audio_MainMusick>();
            main.source = main.gameObject.AddComponent<AudioSource>();
            main.clips = new[] { fClip("a", 2), fClip("b", 3), fClip("c", 1) };
            main.currentClip = 1;
        });
        Host.fRegisterScene(Scenes.map, () => level = fLevelMusic(fClip("x", 1), fClip("y", 2)));
        Host.fRegisterScene(Scenes.level, () => { });
        Host.fRegisterScene("Other", () => { });
        Options.musicVolume = 0.6f;
        Unity.LoadScene(Scenes.mainMenu);
        Host.fRun(0.03f);
        string order = main.source.clip.name;
        for (int i = 0; i < 4; i++)
        {
            Host.fRun(main.source.clip.length + 0.01f);
            order += main.source.clip.name;
        }
        // Starting from currentClip 1, the order is b, c, then a wrap to a, b, c. Each wait is the
        // playing clip's length plus 0.01 s, so one clip ends per step.
        Assert.Equal("bcabc", order);
        Assert.True(main.source.isPlaying);
        Assert.Equal(0.6f, main.source.volume);

        Unity.LoadScene(Scenes.map);
        Host.fRun(0.1f);
        // The menu music is still alive in the map, next to the level music.
        Assert.True(main != null && level.source.isPlaying);
        AudioClip first = level.source.clip;
        Host.fRun(first.length);
        Assert.NotSame(first, level.source.clip);

        Unity.LoadScene(Scenes.level);
        Host.fRun(0.1f);
        // A null check tells whether the load removed the component: the menu music is gone in the
        // level scene, the level music stays there, and it is gone in any other scene.
        Assert.True(main == null && level != null);
        Unity.LoadScene("Other");
        Host.fRun(0.1f);
        Assert.True(level == null);
        Assert.Empty(Host.errors);
    }
}
