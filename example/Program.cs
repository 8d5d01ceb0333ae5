using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does what the Unity player does at launch, runs the player loop until the main menu
/// is active, and prints what the scripts produced.
/// </summary>
public static class Program
{
    public static int Main()
    {
        // The application data folder exists on a player's machine; the profile file goes there.
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
        Startup.fRegister(Startup.fFindRoot(Directory.GetCurrentDirectory()));
        UnityEngine.SceneManagement.SceneManager.LoadScene(Startup.splash);
        if (!Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.mainMenu)))
        {
            Console.WriteLine("The main menu never opened; the scene is " + SceneManager.fGetActiveSceneName());
            return 1;
        }
        Console.WriteLine("platform: " + Status.platform);
        Console.WriteLine("language: " + Status.language);
        Console.WriteLine("default profile name: " + Localizator.fGetText("title_txt_hello_default_name"));
        Console.WriteLine("profiles in the file: " + ProfilerSystems.fGetProfileCount());
        Console.WriteLine("selected profile: " + (ProfilerData.selectProfile == "" ? "(none)" : ProfilerData.selectProfile));
        Console.WriteLine("active scene: " + SceneManager.fGetActiveSceneName());
        return 0;
    }
}
