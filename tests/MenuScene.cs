/*
 * Builds the main menu scene in code as a tree of named GameObjects and drives it the way a player
 * would, so derived tests can find and click its controls by name. fStartMenu registers fBuild for
 * the main menu scene before it starts, so every load rebuilds the menu, its profile, options and
 * store windows, and a zoom controller. fClick and fType act only on objects that are shown, then
 * let the game run. fRestart clears the host and starts again, so any value a test checks
 * afterwards has to come back from the saved profile. The names given to children are the handles
 * tests click, so renaming one breaks those tests.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu scene as the game holds it, built in code (the host's part), and the player's
/// clicks in it. Tests that need a profile derive from this and call fStartWithProfile.
/// </summary>
public abstract class MenuScene : Play
{
    /// <summary>
    /// Looked up by name on every access, so after fRestart it returns the rebuilt menu and not the
    /// one from before the restart.
    /// </summary>
    protected static MainMenu menu { get { return GameObject.Find("Menu").GetComponent<MainMenu>(); } }

    /// <summary> Runs the start to this main menu, as a fresh player (nothing zoomed) </summary>
    protected static void fStartMenu()
    {
        // The flag is static and outlives a scene, so it is cleared before each start; otherwise a
        // zoom left by an earlier test would carry into this one.
        ZoomController.isZoom = false;
        // Registered before fStart so that loading the main menu runs fBuild and creates the
        // objects the tests look up.
        Host.fRegisterScene(Scenes.mainMenu, fBuild);
        fStart();
        // Lets the menu's first frames run before the caller types, clicks or asserts.
        Host.fRun(0.1f);
    }

    /// <summary> Starts to the main menu and creates, selects and loads a profile from the name window </summary>
    protected static void fStartWithProfile(string name)
    {
        fStartMenu();
        // On a first start the name window is open, so its field takes the name and Ok creates the
        // profile through fCreate.
        fType(name);
        fClick("Ok");
        Assert.Equal(name, selectProfile);
    }

    /// <summary> Quits and starts again from the splash, which reads the profile file back </summary>
    protected static void fRestart()
    {
        // The host is cleared and the startup scenes are registered again from the test binary's
        // directory, so the next start behaves like a new launch.
        Host.fReset();
        Startup.fRegister(Startup.fFindRoot(AppContext.BaseDirectory));
        fStartMenu();
    }

    /// <summary>
    /// GameObject.Find returns null for objects that are missing or inactive, so asking for a
    /// hidden control throws here instead of returning null.
    /// </summary>
    protected static T fFind<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    /// <summary>
    /// Setting the text directly still fires the field's onValueChanged listener wired in
    /// fProfiles, and the name tests depend on that.
    /// </summary>
    protected static void fType(string text) { fFind<InputField>("NameField").text = text; }
    /// <summary> Clicks a shown button, then runs a frame </summary>
    protected static void fClick(string name)
    {
        GameObject b = GameObject.Find(name);
        // Fails with the control's name when it is hidden or missing, which keeps a wrong click
        // from passing silently.
        Assert.True(b != null, name + " is not shown");
        // Sends the click to the object directly, as the event system would, then runs one frame
        // so the handler's effects are visible to the next assertion.
        Host.fMessage(b, "OnPointerClick", new PointerEventData());
        Host.fFrame();
    }

    static void fBuild()
    {
        fAudio();
        // The root has no parent and is named Menu, which is what the menu property finds.
        MainMenu m = fNew("Menu", null).AddComponent<MainMenu>();
        Transform t = m.transform;
        m.loading = Startup.fLoadingBar();
        m.pGUI = fProfiles();
        m.oGUI = fOptions();
        m.store = fStore();
        // Created inactive, so the exit window appears only after the Exit button calls
        // fShowExitWindow(true).
        m.exitWindow = fNew("ExitWindow", t, false);
        fButton("ExitYes", m.exitWindow.transform, m.fExit);
        fButton("ExitNo", m.exitWindow.transform, () => m.fShowExitWindow(false));
        fButton("Play", t, m.fPlay);
        fButton("Options", t, m.fOptions);
        fButton("Profiles", t, m.fProfils);
        fButton("Trophies", t, m.fTrophies);
        fButton("Store", t, m.fStore);
        fButton("Exit", t, () => m.fShowExitWindow(true));
        // Lists every window that can cover the menu. ScreenTests shows that
        // State.anyWindowsActive turns true once one of these windows is active, and the menu
        // tests read that flag after opening options or the name window.
        m.gameObject.AddComponent<WindowsController>().windows = new[] { m.exitWindow, m.store, m.oGUI.gameObject,
            m.pGUI.profileWindow, m.pGUI.editNameWindow, m.pGUI.sureDeleteWindow };

        // The zoom controller sits on its own root object, outside the Menu tree.
        m.ZC = new GameObject("Zoom").AddComponent<ZoomController>();
        m.ZC.time = 1f;
        m.ZC.hiders = fNew("Hiders", m.ZC.transform, false);
        // Two targets are built, finishing at z 6 and z 8, each with a time of 3 against the
        // controller's time of 1.
        m.ZC.targets = new[] { 6, 8 }.Select(z =>
        {
            ZoomTarget x = new GameObject("ZoomTarget").AddComponent<ZoomTarget>();
            x.target = new GameObject("View").transform;
            x.finish = new Vector3(0, 0, z);
            x.time = 3f;
            return x;
        }).ToArray();
    }

    static Profiler_GUI fProfiles()
    {
        // The profile UI is a separate root, so its windows are found by name apart from the Menu
        // tree.
        Profiler_GUI p = fNew("Profiler", null).AddComponent<Profiler_GUI>();
        p.select = new Sprite();
        p.normal = new Sprite();
        // These are the characters Windows forbids in file names. The name tests expect typing
        // Bo<b> to leave only Bo.
        p.banedSymbols = "<>:\"/\\|?*".ToCharArray();
        Transform w = (p.profileWindow = fNew("ProfileWindow", p.transform, false)).transform;
        // The four slots are fixed in number, and ProfileTests reads them as Profile0 to Profile3.
        p.profileNameButton = new Button[4];
        p.profileNameText = new TextMeshProUGUI[4];
        for (int i = 0; i < 4; i++)
        {
            // The copy is needed because a C# for-loop variable is shared by every closure made in
            // the loop; capturing i directly would make every slot call fSelectProfile(4).
            int k = i;
            p.profileNameButton[i] = fButton("Profile" + i, w, () => p.fSelectProfile(k));
            // All four children are named Name, so a lookup by that name is only unambiguous while
            // a single slot is shown.
            p.profileNameText[i] = fNew("Name", p.profileNameButton[i].transform).AddComponent<TextMeshProUGUI>();
        }
        // A state button, so Add can be switched off as well as clicked.
        p.buttonAddProfile = fStateButton("Add", w, () => p.fShowEditNameWindow(true));
        fButton("Delete", w, () => p.fShowDeleteWindow(true));
        fButton("ProfilesClose", w, () => p.fShowProfileWindow(false));

        w = (p.editNameWindow = fNew("EditNameWindow", p.transform, false)).transform;
        p.editNameField = fNew("NameField", w).AddComponent<InputField>();
        // Typed names are capped at 12 characters.
        p.editNameField.characterLimit = 12;
        // Every change to the text re-evaluates whether Ok may be pressed; the tests expect an
        // empty or taken name to disable it.
        p.editNameField.onValueChanged.AddListener(s => p.fSetEditNameOkButtonState());
        p.buttonEditNameOk = fStateButton("Ok", w, p.fCreate);
        fButton("Cancel", w, () => p.fShowEditNameWindow(false));
        // Hidden at first; the taken-name case expects it to be shown.
        p.noFreeNameText = fNew("NameTaken", w, false);

        w = (p.sureDeleteWindow = fNew("SureDeleteWindow", p.transform, false)).transform;
        p.sureDeleteText = fNew("DeleteText", w).AddComponent<TextMeshProUGUI>();
        fButton("DeleteYes", w, p.fDelete);
        fButton("DeleteNo", w, () => p.fShowDeleteWindow(false));
        return p;
    }

    /// <summary> The options window with its credits, as the main menu and a level hold it </summary>
    protected static Options_GUI fOptions()
    {
        // The options window starts inactive and is its own root, so the same builder serves the
        // menu and a level scene.
        GameObject window = fNew("OptionsWindow", null, false);
        Options_GUI o = window.AddComponent<Options_GUI>();
        o.curentWindow = window;
        Transform t = (o.optionsWindow = fNew("OptionsPanel", window.transform)).transform;
        // Two Face objects and ten Back objects are built; the tests expect only the selected one
        // of each to stay active.
        o.face = Enumerable.Range(0, 2).Select(i => fNew("Face" + i, t)).ToArray();
        o.back = Enumerable.Range(0, 10).Select(i => fNew("Back" + i, t)).ToArray();
        o.gameCursor = fNew("Cursor", t).AddComponent<Toggle>();
        o.gameCursor.onValueChanged.AddListener(o.fSetGameCursor);
        o.fullScreen = fNew("FullScreen", t).AddComponent<Toggle>();
        o.fullScreen.onValueChanged.AddListener(o.fSetFullScreen);
        o.help = fNew("Help", t).AddComponent<Toggle>();
        o.help.onValueChanged.AddListener(o.fSetHelp);
        // Music and sound range up to 1 and drop chance up to 1000; the options test sets drop
        // chance to 300.
        o.musicVolume = fSlider("Music", t, 1f, o.fMusicSlider);
        o.soundVolume = fSlider("Sound", t, 1f, o.fSoundSlider);
        o.dropChance = fSlider("Chance", t, 1000f, o.fChanceSlider);
        fButton("OptionsClose", t, () => o.fSetActive(false));
        fButton("Credits", t, () => o.fAuthors(true));

        // The credits hang under the window, beside the options panel rather than inside it, and
        // start hidden.
        Authors a = (o.authors = fNew("Authors", window.transform, false)).AddComponent<Authors>();
        a.OGUI = o;
        a.pageText = fNew("Pages", a.transform);
        // The credits test expects page n to sit at -n times this step, so with maxPage 2 the last
        // page sits at (0, -800, 0).
        a.maxPage = 2;
        a.step = new Vector3(0f, 400f, 0f);
        a.speed = 50f;
        // Next and Back are state buttons, so they can be switched off at the first and last page.
        a.next = fStateButton("CreditsNext", a.transform, a.fNext);
        a.back = fStateButton("CreditsBack", a.transform, a.fBack);
        fButton("CreditsClose", a.transform, a.fClose);
        return o;
    }

    /// <summary> The store window, as the main menu, the map and a level hold it: a click on an item buys it </summary>
    public static GameObject fStore()
    {
        // Public and built inactive with no parent, so map and level scenes can reuse the same
        // store.
        GameObject w = fNew("StoreWindow", null, false);
        StoreController s = w.AddComponent<StoreController>();
        s.curentGameObject = w;
        // Seven item prices and a single wild card price of 50.
        s.items_prices = new[] { 100, 150, 200, 250, 300, 350, 400 };
        s.wildCard_prices = 50;
        // Items are numbered from 0 and named Item0, Item1 and so on. The wild card gets number
        // -1, which fItem marks as a wild card.
        s.items = Enumerable.Range(0, Const.shopeObjectCount).Select(i => fItem(i, w.transform)).ToArray();
        s.textPrice = s.items.Select(i => i.table.AddComponent<TextMeshProUGUI>()).ToArray();
        s.wildCards = fItem(-1, w.transform);
        s.textPriceWildCards = s.wildCards.table.AddComponent<TextMeshProUGUI>();
        s.moneyText = fNew("Money", w.transform).AddComponent<TextMeshProUGUI>();
        // n holds a copy of each item's number, so each click buys its own item. The wild card is
        // appended, so it gets a buy button as well.
        foreach (ItemController i in s.items.Append(s.wildCards)) { int n = i.number; i.gameObject.AddComponent<Button>().onClick.AddListener(() => s.fBuy(n)); }
        s.windowConfirm = fNew("Confirm", w.transform, false);
        s.confirmText = s.windowConfirm.AddComponent<TextMeshProUGUI>();
        // BuyYes sits inside the confirm window and can only be clicked while that window is
        // shown.
        fButton("BuyYes", s.windowConfirm.transform, s.fBuyItem);
        s.windowNeedOpen = fNew("NeedOpen", w.transform, false);
        s.needOpenWord = s.windowNeedOpen.AddComponent<TextMeshProUGUI>();
        s.windowNoMoney = fNew("NoMoney", w.transform, false);
        s.windowThx = fNew("Thanks", w.transform, false);
        fButton("StoreClose", w.transform, s.fClose);
        return w;
    }

    static ItemController fItem(int number, Transform parent)
    {
        ItemController c = fNew("Item" + number, parent).AddComponent<ItemController>();
        c.number = number;
        // A negative number is what marks the wild card.
        c.isWildCard = number < 0;
        c.enable = fNew("Enable", c.transform);
        c.disable = fNew("Disable", c.transform);
        c.close = fNew("Close", c.transform);
        // Light and Tooltip start hidden, unlike the other item parts.
        c.light = fNew("Light", c.transform, false);
        c.table = fNew("Table", c.transform);
        c.window_item = fNew("Tooltip", c.transform, false);
        return c;
    }

    protected static GameObject fNew(string name, Transform parent, bool active = true)
    {
        // A RectTransform is added at creation so the object can hold UI components. A null parent
        // leaves it at the scene root.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    protected static Button fButton(string name, Transform parent, UnityAction click)
    {
        GameObject go = fNew(name, parent);
        // The Image is what fStateButton hands to GUI_ButtonState, and what ProfileTests reads the
        // selected sprite from.
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        b.onClick.AddListener(click);
        return b;
    }

    /// <summary> A button that GUI_ButtonState switches on and off </summary>
    static GUI_ButtonState fStateButton(string name, Transform parent, UnityAction click)
    {
        Button b = fButton(name, parent, click);
        GUI_ButtonState s = b.gameObject.AddComponent<GUI_ButtonState>();
        s.buttonImage = b.GetComponent<Image>();
        s.buttonButton = b;
        // These buttons live inside windows. ScreenTests shows that a GUI_ButtonState ignores
        // presses while any window is active unless windowButton is set.
        s.windowButton = true;
        return s;
    }

    static Slider fSlider(string name, Transform parent, float max, UnityAction<float> change)
    {
        Slider s = fNew(name, parent).AddComponent<Slider>();
        // The maximum is set before the listener is added, so any change it causes is not reported
        // to the handler.
        s.maxValue = max;
        s.onValueChanged.AddListener(change);
        return s;
    }
}
