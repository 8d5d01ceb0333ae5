/*
 * Drives the main menu through MenuScene's helpers. Play zooms in and then loads the map, and the
 * next menu load replays the zoom out while the one after skips it. Each menu button opens its
 * window and blocks the others while that window is open. Exit quits only after ExitYes, and
 * Trophies loads its scene. The map and trophies scenes are registered as placeholders, so
 * reaching them needs nothing else.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : MenuScene
{
    public MainMenuTests()
    {
        // Each placeholder scene holds one named object, which is enough to show that routing
        // arrived.
        Host.fRegisterScene(Scenes.map, () => new GameObject("MapPlaceholder"));
        Host.fRegisterScene(Scenes.trophies, () => new GameObject("TrophiesPlaceholder"));
    }

    [Fact]
    public void PlayZoomsInThenLoadsTheMap()
    {
        fStartWithProfile("Ann");
        ZoomController zoom = menu.ZC;
        fClick("Play");
        Host.fRun(0.5f);

        Assert.True(zoom.hiders.activeSelf);
        // Half a second in, the targets sit at z 6 and 8 and the main menu is still active; the
        // hiders go off only after another 0.6 s.
        Assert.Equal(new[] { 6f, 8f }, zoom.targets.Select(t => t.target.localPosition.z));
        Assert.Equal(Scenes.mainMenu, SceneManager.fGetActiveSceneName());
        Host.fRun(0.6f);
        Assert.False(zoom.hiders.activeSelf);
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.map), 5f));
        Assert.NotNull(GameObject.Find("MapPlaceholder"));

        // the next main menu starts zoomed in and zooms out, the one after starts as it is
        for (int i = 0; i < 2; i++)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.mainMenu);
            Host.fFrame();
            Host.fFrame();
            // First pass: hiders on and every target in front, at z above 0; second pass: neither.
            Assert.Equal(i == 0, menu.ZC.hiders.activeSelf);
            Assert.Equal(i == 0, menu.ZC.targets.All(t => t.target.localPosition.z > 0));
        }
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void EachButtonOpensItsWindowAndNoneOpensWhileAnotherIsOpen()
    {
        fStartWithProfile("Ann");
        MainMenu m = menu;
        // each menu button, what it shows, and the button that closes it
        var all = new[] {
            ("Options", m.oGUI.gameObject, "OptionsClose"), ("Store", m.store, "StoreClose"),
            ("Profiles", m.pGUI.profileWindow, "ProfilesClose"), ("Exit", m.exitWindow, "ExitNo"),
            ("Play", m.ZC.hiders, null), ("Trophies", m.loading.loaderBar, null) };
        // Only windows with a close button are opened in turn. Play and Trophies are still clicked
        // as the "other" buttons, and while a window is open their targets must stay off.
        foreach (var (button, window, close) in all.Where(w => w.Item3 != null))
        {
            fClick(button);
            Assert.True(window.activeSelf, button);
            foreach (var other in all.Where(w => w.Item1 != button))
            {
                fClick(other.Item1);
                Assert.False(other.Item2.activeSelf, button + " then " + other.Item1);
            }
            fClick(close);
            Assert.False(window.activeSelf);
            Assert.False(State.anyWindowsActive);
        }
        // ExitYes sets the quitting flag; it is cleared by hand so that later clicks and tests
        // keep running, and ExitNo then closes the exit window.
        Assert.False(Application.isQuitting);
        fClick("Exit");
        fClick("ExitYes");
        Assert.True(Application.isQuitting);
        Application.isQuitting = false;
        fClick("ExitNo");

        fClick("Trophies");
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.trophies), 5f));
        Assert.Empty(Host.errors);
    }
}
