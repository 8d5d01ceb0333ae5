using UnityEngine.SceneManagement;

public struct Scenes
{
    /// <summary>
    /// Values must match the scene names in the build settings.
    /// </summary>
    public static string loader { get { return "Loader"; } }
    public static string mainMenu { get { return "MainMenu"; } }
    public static string map { get { return "Map"; } }
    public static string level { get { return "Level"; } }
    public static string dialogue { get { return "Dialogue"; } }
    public static string minigame { get { return "MiniGame"; } }
    public static string trophies { get { return "Trophies"; } }
    public static string hidden { get { return "HiddenObjects"; } }
}

public static class SceneManager
{
    /// <summary> Возвращает ключ активной сцены </summary>
    public static string fGetActiveSceneName()
    {
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }
    /// <summary> Возвращает активна ли запрашиваемая сцена по ключу</summary>
    public static bool fActiveSceneIs(string key)
    {
        return fGetActiveSceneName() == key;
    }
    /// <summary> Переводит игровое приложение на запрашиваемую сцену по ключу </summary>
    public static void fLoadScene(string key)
    {
        // Sound is stopped before every switch so it does not play on into the next scene.
        AudioManager.gate.fStop();
        UnityEngine.SceneManagement.SceneManager.LoadScene(key);
    }
    public static void fUnloadScene(string key)
    {
    }
}
