/*
 * Builds small scenes in code to check shared screen behaviour apart from the menu.
 * GUI_ButtonState swaps sprites through pointer messages and ignores presses while a window is
 * open. ShadowController dims colours from each object's original colour. Background, view
 * animation, camera zoom, cursor follower and map panel all react to the selected pack, level,
 * screen size and platform. Each test registers a builder, loads its scene and runs frames, and
 * the last test restores the screen and mouse values it changed.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Unity = UnityEngine.SceneManagement.SceneManager;

public class ScreenTests : Play
{
    static Sprite fSprite(string name) { return new Sprite { name = name }; }

    [Fact]
    public void WindowsAreTrackedAndButtonsSwapSpritesOnlyWhenFree()
    {
        GameObject prefab = SoundTests.fAudioPrefab();
        GameObject window = null, button = null;
        GUI_ButtonState state = null;
        Host.fRegisterScene(Scenes.mainMenu, () =>
        {
            // The scene needs an AudioCreator with a prefab; the test expects the fourth audio
            // source under AudioManager.gate to be playing after the presses.
            new GameObject("Creator").AddComponent<AudioCreator>().audioPrefab = prefab;
            window = new GameObject("Window");
            window.SetActive(false);
            // The window starts inactive, so no window is open when the presses are sent.
            new GameObject("Windows").AddComponent<WindowsController>().windows = new[] { window };
            button = new GameObject("Button");
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            state = button.AddComponent<GUI_ButtonState>();
            state.normal = fSprite("normal");
            state.hover = fSprite("hover");
            state.pressed = fSprite("pressed");
            state.disable = fSprite("disable");
        });
        Unity.LoadScene(Scenes.mainMenu);
        Host.fRun(0.05f);
        Assert.False(State.anyWindowsActive);
        Image image = button.GetComponent<Image>();
        string seen = image.sprite.name;
        // Traced sprite by sprite: enter gives hover, down gives pressed, exit gives normal,
        // entering again while held gives pressed, up gives hover, and exit gives normal.
        foreach (string m in new[] { "OnPointerEnter", "OnPointerDown", "OnPointerExit", "OnPointerEnter", "OnPointerUp", "OnPointerExit" })
        {
            Host.fMessage(button, m);
            seen += " " + image.sprite.name;
        }
        Assert.Equal("normal hover pressed normal pressed hover normal", seen);
        Assert.True(AudioManager.gate.GetComponentsInChildren<AudioSource>()[3].isPlaying);

        window.SetActive(true);
        Host.fFrame();
        Assert.True(State.anyWindowsActive);
        Host.fMessage(button, "OnPointerEnter");
        Host.fMessage(button, "OnPointerDown");
        // With a window open, a plain button ignores the press and stays normal.
        Assert.Equal("normal", image.sprite.name);
        state.windowButton = true;
        Host.fMessage(button, "OnPointerDown");
        Assert.Equal("pressed", image.sprite.name);

        // Disabling the component shows the disable sprite and makes the Button non-interactable;
        // enabling it again restores both.
        state.enabled = false;
        Host.fMessage(button, "OnPointerEnter");
        Assert.Equal("disable", image.sprite.name);
        Assert.False(button.GetComponent<Button>().interactable);
        state.enabled = true;
        Assert.Equal("normal", image.sprite.name);
        Assert.True(button.GetComponent<Button>().interactable);
    }

    static Shadow fShadowed(string name)
    {
        Shadow s = new GameObject(name).AddComponent<Shadow>();
        // The sprite renderer starts at (0.5, 1, 0.25) and the child image at (1, 0.5, 0.5).
        s.gameObject.AddComponent<SpriteRenderer>().color = new Color(0.5f, 1, 0.25f, 1);
        GameObject child = new GameObject("Child");
        child.transform.SetParent(s.transform);
        child.AddComponent<Image>().color = new Color(1, 0.5f, 0.5f, 1);
        return s;
    }

    [Fact]
    public void ShadowsDimFromTheirOwnColoursAndComeBack()
    {
        Shadow a = null, off = null, back = null;
        ShadowController sc = null;
        Button dim = null;
        Host.fRegisterScene("Shadows", () =>
        {
            a = fShadowed("A");
            off = fShadowed("Off");
            off.shadowOff = true;
            back = fShadowed("Back");
            sc = new GameObject("Controller").AddComponent<ShadowController>();
            // The shadow lists are private fields, so they are filled through reflection.
            typeof(ShadowController).GetField("shadows", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sc, new[] { a, off, back });
            typeof(ShadowController).GetField("offShadows", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sc, new[] { back });
            dim = new GameObject("Dim").AddComponent<Button>();
            dim.onClick.AddListener(sc.fSetShadowOf);
        });
        Unity.LoadScene("Shadows");
        Host.fFrame();
        // Each channel is multiplied by the power and alpha is kept, for example (0.5, 1, 0.25) ×
        // 0.25 gives (0.125, 0.25, 0.0625).
        sc.fSetShadowOf(0.25f);
        Assert.Equal(new Color(0.125f, 0.25f, 0.0625f, 1), back.GetComponent<SpriteRenderer>().color);
        State.shadowPowerNow = 0.5f;
        // The parameterless overload is expected to use State.shadowPowerNow. Object a is dimmed
        // by 0.5 from its original colours, while back, which is listed in offShadows, returns to
        // its original colour.
        dim.onClick.Invoke();
        Assert.Equal(new Color(0.25f, 0.5f, 0.125f, 1), a.GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Color(0.5f, 0.25f, 0.25f, 1), a.GetComponentInChildren<Image>().color);
        Assert.Equal(new Color(0.5f, 1, 0.25f, 1), back.GetComponent<SpriteRenderer>().color);
        Host.fFrame();
        // After a frame, the child of an object marked shadowOff keeps its original colour.
        Assert.Equal(new Color(1, 0.5f, 0.5f, 1), off.GetComponentInChildren<Image>().color);
        State.shadowPowerNow = 1f;
    }

    [Fact]
    public void BackgroundViewCameraCursorAndPanelFollowTheGame()
    {
        Sprite[] backs = { fSprite("0"), fSprite("1") };
        BackgroundController bg = null;
        LevelVeiw_Controller view = null;
        Camera cam = null;
        Transform follower = null;
        Map_Difference panel = null;
        Host.fRegisterScene("View", () =>
        {
            bg = new GameObject("Back").AddComponent<BackgroundController>();
            bg.background = bg.gameObject.AddComponent<Image>();
            bg.background2 = bg.gameObject.AddComponent<SpriteRenderer>();
            bg.backgroundList = backs;
            view = new GameObject("View").AddComponent<LevelVeiw_Controller>();
            view.anim = view.gameObject.AddComponent<Animator>();
            cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            cam.transform.position = new Vector3(0, 0, -10);
            Zoomer z = cam.gameObject.AddComponent<Zoomer>();
            z.cam = cam;
            z.orthographicSize = 5;
            z.widthAspectRatio = 16;
            z.heightAspectRatio = 9;
            follower = new GameObject("Cursor").AddComponent<ObjectMoveToCursor>().transform;
            panel = new GameObject("Panel").AddComponent<Map_Difference>();
            panel.panelImage = panel.gameObject.AddComponent<Image>();
            panel.panelSprite = backs[0];
            panel.panelMobSprite = backs[1];
        });
        Screen.width = 1024;
        Screen.height = 768;
        Game.packsInWorld = 8;
        Game.levelsInPack = 4;
        Game.packSelect = 5;
        Game.levelSelect = 0;
        Status.isMobile = false;
        Host.fMouse(new Vector3(512 + 57.6f, 384 - 115.2f, 0));
        Unity.LoadScene("View");
        Host.fRun(0.05f);

        Assert.Same(backs[1], bg.background.sprite);
        Assert.Same(backs[1], bg.background2.sprite);
        Assert.True(view.anim.enabled);
        Assert.Equal("Back_Veiw", view.anim.state);
        // A 16:9 target on a 4:3 screen widens the size: 5 × (16/9) / (4/3) gives 20/3.
        Assert.Equal(20f / 3, cam.orthographicSize, 4);
        // With a half-height of 20/3, one pixel spans 40/3 / 768 world units, so the offset of
        // 57.6 and -115.2 pixels maps to (1, -2), at the camera's z of -10.
        Assert.Equal(new Vector3(1, -2, -10), follower.position);
        // On a platform that is not mobile, the panel uses panelSprite.
        Assert.Same(backs[0], panel.panelImage.sprite);
        // Losing application focus turns the camera off.
        Host.fMessage(cam.gameObject, "OnApplicationFocus", false);
        Assert.False(cam.enabled);

        // the levels that open with a dialogue start without the view animation
        Game.packSelect = 0;
        Game.levelSelect = 1;
        Unity.LoadScene("View");
        Host.fRun(0.05f);
        Assert.False(view.anim.enabled);
        // Screen size and mouse position are static and outlive the test, so they are set back
        // here.
        Screen.width = 1280;
        Screen.height = 720;
        Host.fMouse(Vector3.zero);
    }
}
