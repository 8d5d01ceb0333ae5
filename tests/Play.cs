using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh, with the profile folder in a new temporary folder.
/// </summary>
public abstract class Play : ProfilerData, IDisposable
{
    protected readonly string temp = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        // ApplicationData is XDG_CONFIG_HOME here, and is used only when the folder exists.
        Directory.CreateDirectory(Path.Combine(temp, "config"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(temp, "config"));
        Host.fReset();
        Startup.fRegister(Startup.fFindRoot(AppContext.BaseDirectory));
    }

    public void Dispose()
    {
        Directory.Delete(temp, true);
    }

    protected static string profileFile { get { return path + "/" + fileName; } }

    /// <summary> Reads the profile back from its file, as a fresh start does </summary>
    protected static void fReload()
    {
        ProfilerPreload.fFirstLoad();
        ProfilerLoader.fLoadAllData();
    }

    /// <summary> Every scene's AudioCreator, with its prefab of one source a sound </summary>
    internal static void fAudio()
    {
        GameObject prefab = Host.fPrefab(() =>
        {
            AudioManager m = new GameObject("Audio").AddComponent<AudioManager>();
            m.soundsUse = ((AudioKey[])Enum.GetValues(typeof(AudioKey)))
                .Select(k => new AudioSound { key = k, source = m.gameObject.AddComponent<AudioSource>() }).ToArray();
            return m.gameObject;
        });
        new GameObject("AudioCreator").AddComponent<AudioCreator>().audioPrefab = prefab;
    }

    /// <summary> Runs the start from the splash to the main menu </summary>
    protected static void fStart()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(Startup.splash);
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.mainMenu)));
    }
}
