/*
 * Main menu button handlers. fPlay, fOptions, fProfils, fTrophies and fStore do nothing while
 * State.anyWindowsActive is set, so clicks behind an open window are ignored.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject exitWindow;

    public GameObject store;

    public Options_GUI oGUI;

    public Profiler_GUI pGUI;

    public LoadingBar loading;

    public ZoomController ZC;

    private float time = 1.2f;

    public void fPlay()
    {
        if (State.anyWindowsActive)
        {
            return;
        }

        ZC.fZoom("+");
        // The map loads after time seconds. ZoomController.isZoom stays set across the load, so
        // the map scene starts zoomed in and then zooms out.
        Invoke("Play", time);
    }

    void Play()
    {
        loading.fLoad(Scenes.map);
    }

    public void fOptions()
    {
        if (State.anyWindowsActive)
        {
            return;
        }

        oGUI.fSetActive(true);
    }

    public void fProfils()
    {
        if (State.anyWindowsActive)
        {
            return;
        }

        pGUI.fShowProfileWindow(true);
    }

    public void fTrophies()
    {
        if (State.anyWindowsActive)
        {
            return;
        }

        loading.fLoad(Scenes.trophies);
    }

    public void fDialog()
    {
        loading.fLoad(Scenes.dialogue);
    }

    public void fShowExitWindow(bool active)
    {
        // While the exit window itself is open, the flag does not block this call, so the window
        // can still be closed.
        if (State.anyWindowsActive && !exitWindow.active)
        {
            return;
        }
        exitWindow.SetActive(active);
    }

    public void fStore()
    {
        if (State.anyWindowsActive)
        {
            return;
        }

        store.SetActive(true);
    }

    public void fExit()
    {
        Application.Quit();
    }
}
