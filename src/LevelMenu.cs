/*
 * Handles the in-level pause menu and its confirm windows. Pressing Escape or losing app focus
 * opens the menu and sets the pause flag. Leaving for the map or restarting first takes a life
 * when lives are in use, saves the heroes and the profile, and then loads the scene.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {
    public GameObject menuWindow;
    public GameObject toMapWindow;
    public GameObject restartWindow;
    public GameObject store;
    public GameObject resetButton;

    public static LevelMenu gate;
    void Awake()
    {
        gate = this;
    }

    public void fShowMenuWindow(bool active)
    {
        // Opening is refused while another window is active, but closing always goes through; the
        // pause flag follows the menu's state.
        if (State.anyWindowsActive && active) return;
        menuWindow.SetActive(active);
        Status.onPause = active;
    }

    public void fShowToMapWindow(bool active)
    {
        toMapWindow.SetActive(active);
    }

    public void fToMap()
    {
        // Progress is written out before the scene change so it survives the reload.
        if (Status.useLifes) LifeController.gate.fDecrementLife();
        ProfilerSaver.fSaveHeroes();
        ProfilerSaver.fSaveFile();
        SceneManager.fLoadScene(Scenes.map);
    }

    public void fShowRestartWindow(bool active)
    {
        restartWindow.SetActive(active);
    }

    public void fRestart()
    {
        if (Status.useLifes) LifeController.gate.fDecrementLife();
        ProfilerSaver.fSaveHeroes();
        ProfilerSaver.fSaveFile();
        SceneManager.fLoadScene(Scenes.level);
        
    }

    public void fStore()
    {
        if (State.anyWindowsActive) return;
        store.SetActive(true);
    }

    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            fShowMenuWindow(!menuWindow.activeInHierarchy);
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus == false) fShowMenuWindow(true);
    }

    /// <summary>
    /// Only the three menu windows count here; the store is not checked.
    /// </summary>
    public bool fAnyWindowActive()
    {
        return menuWindow.activeInHierarchy || toMapWindow.activeInHierarchy || restartWindow.activeInHierarchy;
    }

    public void fShowResetButton(bool active)
    {
        resetButton.SetActive(active);
    }
}
