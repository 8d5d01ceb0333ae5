using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part at launch: the data paths and the scenes it starts with, built as the
/// game's scenes hold them (engine scenes are not files here).
/// </summary>
public static class Startup
{
    public const string splash = "Splash";

    /// <summary> The project's root: the folder holding src/Resources, searched upward </summary>
    public static string fFindRoot(string from)
    {
        for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return d.FullName;
        throw new DirectoryNotFoundException("src/Resources not found above " + from);
    }

    /// <summary> Sets the data paths and registers the splash, loader and main menu scenes </summary>
    public static void fRegister(string root)
    {
        Host.fSetPaths(Path.Combine(root, "src"), Path.Combine(root, "src", "Resources"));
        Host.fRegisterScene(splash, fSplash);
        Host.fRegisterScene(Scenes.loader, fLoader);
        Host.fRegisterScene(Scenes.mainMenu, () => { });
    }

    static void fSplash()
    {
        SplashController s = new GameObject("Splash").AddComponent<SplashController>();
        GameObject logo = new GameObject("Logo", typeof(RectTransform));
        s.splashes = new[] { logo };
        s.splash = new[] { logo.AddComponent<Image>() };
        s.splashRect = new[] { (RectTransform)logo.transform };
        s.time = 2f;
    }

    static void fLoader()
    {
        Loader loader = new GameObject("Loader").AddComponent<Loader>();
        loader.lvl = fReadSettings();
        loader.loading = fLoadingBar();
        new GameObject("Trophies").AddComponent<LoadTrophies>().trophies = fTrophies();
    }

    public static LoadingBar fLoadingBar()
    {
        LoadingBar bar = new GameObject("LoadingBar").AddComponent<LoadingBar>();
        bar.loaderBar = new GameObject("Bar", typeof(RectTransform));
        bar.loaderBar.transform.SetParent(bar.transform);
        bar.loaderBar.SetActive(false);
        bar.bar = bar.loaderBar.AddComponent<Image>();
        bar.bar.fillAmount = 0f;
        bar.loadingElement = (RectTransform)new GameObject("Spinner", typeof(RectTransform)).transform;
        bar.loadingElement.SetParent(bar.loaderBar.transform);
        bar.speedRotation = 40f;
        return bar;
    }

    /// <summary> The LevelSettings asset, read from its plain file: a field's name, then its values </summary>
    public static LevelSettings fReadSettings()
    {
        LevelSettings lvl = ScriptableObject.CreateInstance<LevelSettings>();
        foreach (string line in Resources.Load<TextAsset>("LevelSettings").text.Split('\n'))
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2 || parts[0].StartsWith("#")) continue;
            FieldInfo f = typeof(LevelSettings).GetField(parts[0]);
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            System.Array values = System.Array.CreateInstance(t, parts.Length - 1);
            for (int i = 1; i < parts.Length; i++) values.SetValue(Convert.ChangeType(parts[i], t), i - 1);
            f.SetValue(lvl, f.FieldType.IsArray ? values : values.GetValue(0));
        }
        return lvl;
    }

    /// <summary> The game's 15 trophies, in the order TrophiesController indexes them </summary>
    public static TrophieData[] fTrophies()
    {
        // hidden scenes, one jigsaw, combo, store, money, all jigsaws, world stars, the five
        // heroes' uses, (unused), beans, all stars
        int[] amounts = { 1, 1, 1, 1, 5000, 1, 1, 10, 10, 10, 10, 10, 1, 1, 1 };
        int[] rewards = { 100, 50, 100, 200, 100, 200, 150, 50, 50, 50, 50, 50, 50, 150, 300 };
        TrophieData[] t = new TrophieData[amounts.Length];
        for (int i = 0; i < t.Length; i++)
            t[i] = new TrophieData { key = "trophie_" + (i + 1).ToString("00"), amountToGet = amounts[i], reward = rewards[i] };
        return t;
    }
}
