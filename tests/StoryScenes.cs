/*
 * Builds the dialogue, hidden-object and jigsaw scenes from plain objects, registers them with
 * Host, and drives them through key presses, mouse messages and timed frames. fOpen is the common
 * entry: it runs the start, makes and loads a profile, opens the levels up to the chosen one,
 * loads the scene and returns the object named after it. Most tests end by clearing the flag the
 * scene should have saved and reloading the profile, so the check proves the save reached the
 * profile.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 10-12: the dialogue, hidden-object and jigsaw scenes, built as the game's scenes hold
/// them, opened on a level that has them with a profile created and loaded after the start.
/// </summary>
public class StoryScenes : Play
{
    /// <summary>
    /// Every test registers the same builders. The level and map scenes are empty, so loads into
    /// them succeed and can be checked by name.
    /// </summary>
    public StoryScenes()
    {
        Host.fRegisterScene(Scenes.dialogue, fDialogue);
        Host.fRegisterScene(Scenes.hidden, fHidden);
        Host.fRegisterScene(Scenes.minigame, fMiniGame);
        Host.fRegisterScene(Scenes.level, () => { });
        Host.fRegisterScene(Scenes.map, () => { });
    }

    // ---- the tests ----

    [Fact]
    public void TheDialogueTurnsItsPagesSavesAndOpensTheLevel()
    {
        Dialogues_Controller d = fOpen(Scenes.dialogue, 1).GetComponent<Dialogues_Controller>();
        TextMeshProUGUI text = d.data[0].pages[0].windowText;
        Assert.Equal("Welcome, Alice! The old kingdom has lost its colours.", text.text);
        Assert.Equal("page0", d.anim.state);
        // Page three would otherwise turn on its 2 s timer; 0 keeps it open until a key, so the
        // scene change below comes from the key.
        d.data[0].pages[2].autoClick = 0; // the last page waits for a key

        // Keys do nothing during the page's 1 s lock, which fDialogue sets through lockScreen.
        Host.fRun(1f); // the page's lock
        Host.fPressKey("space");
        Host.fFrame();
        Assert.Equal("Each card you play brings a little of them back.", text.text);
        Host.fRun(2.1f); // the page's timer turns it
        Assert.Equal("Clear the table and the road will open.", text.text);
        Host.fRun(3f);
        Assert.True(SceneManager.fActiveSceneIs(Scenes.dialogue));
        Host.fPressKey("space");
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.level)));

        Game.dialogues[0] = false;
        fReload();
        Assert.True(Game.dialogues[0]);
        // Level 1's dialogue uses data[0], which fDialogue gives no bean, so no bean opens.
        Assert.False(Game.beansOpen.Any(b => b));
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(4, false, 0, 3, -1)]   // after level 4: the map, on the same pack
    [InlineData(32, false, 7, 0, 0)]   // a world's last dialogue opens its bean; the next world stays shut
    [InlineData(32, true, 8, 0, 0)]    // with the world's stars the pack moves on
    [InlineData(160, true, 39, 3, 4)]  // the last pack stays
    public void ASkippedDialogueShowsItsLastPageAndGoesToTheMap(int level, bool stars, int pack, int inPack, int bean)
    {
        Dialogues_Controller d = fOpen(Scenes.dialogue, level).GetComponent<Dialogues_Controller>();
        // Gives one star to every level below this one. Level i sits at pack i / 4, place i % 4,
        // so level 32 fills packs 0 to 7.
        if (stars) for (int i = 0; i < level; i++) Game.levelStars[i / 4, i % 4] = 1;
        // The data index is the level's place in dialoguesPack, and the same index picks the
        // dialogue_NN text keys, which are numbered from 01.
        int index = System.Array.IndexOf(Game.dialoguesPack, level);
        Assert.Equal(bean >= 0, d.data[index].bean != null && d.data[index].bean.activeSelf);

        Host.fPressKey("space"); // the second page, whose timer turns it in 2 s
        Host.fRun(0.5f);
        d.fSkip();
        // fSkip jumps from the second page straight to the third page's text.
        Assert.Equal(Localizator.fGetText("dialogue_" + (index + 1).ToString("00") + "_page_3"), d.data[index].pages[2].windowText.text);
        Host.fRun(1.6f);
        Assert.True(SceneManager.fActiveSceneIs(Scenes.dialogue)); // the last page stays for its own timer
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.map)));
        Assert.Equal(pack, Game.packSelect);
        Assert.Equal(inPack, Game.levelSelect);

        Game.dialogues[index] = false;
        // Clears the five beans so that the reloaded array shows which bean, if any, was saved.
        System.Array.Clear(Game.beansOpen, 0, 5);
        fReload();
        Assert.True(Game.dialogues[index]);
        Assert.Equal(bean, System.Array.IndexOf(Game.beansOpen, true));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void HiddenObjectsAreFoundAndTheSceneSavesAndGoesOn()
    {
        HiddenController h = fOpen(Scenes.hidden, 8).GetComponent<HiddenController>();
        // Level 8 opens scene 1 on the large panel with page 0. Its four targets are the vase, the
        // key and the two lizards that fHidden makes.
        Assert.Equal("Look closely at scene 1", h.textTarget.text);
        Assert.Equal("Left to find: 4", h.textCounter.text);
        Assert.True(h.panel_large.activeSelf && !h.panel_small.activeSelf && h.pages[0].activeSelf);
        Assert.Equal(4, h.HOs.Count);
        Host.fPressKey("space"); // the goal stays for its first second
        Host.fFrame();
        Assert.Equal("Veiw_target_text", h.animator.state);
        // After the first second, a second space hides the goal and shows the panel.
        Host.fRun(1.1f);
        Host.fPressKey("space");
        Host.fFrame();
        Assert.Equal("Hide_target_text", h.animator.state);
        Assert.Equal("Veiw_GUI", h.HP.animator.state);

        h.HOs[0].fClickHide(); // hides by its animation
        h.HOs[1].fClickHide(); // flies to the panel
        Assert.True(h.HOs[0].animator.enabled && h.HOs[1].finishImage.activeSelf);
        // Both found objects finish within 1.1 s, just over the one second fFindable gives them,
        // leaving two of the four.
        Host.fRun(1.1f);
        Assert.False(h.HOs[0].gameObject.activeSelf);
        Assert.Equal(h.HOs[1].finishPosition, h.HOs[1].transform.localPosition);
        Assert.Equal("Left to find: 2", h.textCounter.text);

        Tongs t = GameObject.Find("Tongs").GetComponent<Tongs>();
        // fScreen turns world (0, 1) into its screen point, so the grip's y follows to 1.
        Host.fMouse(fScreen(new Vector3(0, 1, 0)));
        Host.fFrame();
        Assert.Equal(1f, t.Object.position.y, 3); // the tongs follow the mouse
        for (int i = 0; i < 2; i++)
        {
            // Pressing a lizard picks it up: the open tongs show and the lizard hides.
            Host.fMessage(t.lizards[i], "OnMouseDown");
            Assert.True(t.open.activeSelf && !t.lizards[i].activeSelf);
            Host.fMessage(t.trigger.gameObject, "OnMouseExit");
            t.fLizardClick(); // away from the drop it holds on
            Assert.True(t.open.activeSelf);
            // Back over the drop trigger, the click lets go: the carried lizard and the closed
            // tongs show, and 1.6 s later the carried one is gone.
            Host.fMessage(t.trigger.gameObject, "OnMouseEnter");
            t.fLizardClick();
            Assert.True(t.lizard.activeSelf && t.close.activeSelf);
            Host.fRun(1.6f);
            Assert.False(t.lizard.activeSelf);
        }
        // The two lizards were the last two targets, so carrying both empties the tongs' counter
        // and finishes the scene.
        Assert.Equal("", t.counter.text);
        Assert.True(h.finish);
        Assert.Equal("Everything is found!", h.textDescriptionTarget.text);
        Assert.Equal("Hide_GUI_Finish", h.HP.animator.state);

        Host.fPressKey("space");
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.level)));
        Game.hidden[0] = false;
        fReload();
        Assert.True(Game.hidden[0]);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AFullHintMeterLightsAnUnfoundObjectAndStartsAgain()
    {
        HiddenController h = fOpen(Scenes.hidden, 24).GetComponent<HiddenController>();
        Assert.True(h.panel_small.activeSelf && h.pages[1].activeSelf);
        Assert.Equal("Look closely at scene 2", h.textTarget.text);
        GameObject hint = GameObject.Find("Hint");
        Host.fRun(1.1f);
        Host.fPressKey("space");
        Host.fRun(20f, 0.1f);
        Host.fMessage(hint, "OnMouseDown"); // not full yet
        Assert.DoesNotContain(h.HOs, o => o.light.activeSelf);
        // Finding the first object now makes HOs[1] the first unfound one when the hint fires.
        h.HOs[0].fClickHide();
        Host.fRun(17f, 0.1f);
        // After 17 s more the meter is full: the controller is disabled, and the ready particle
        // shows in place of the loading one.
        Assert.False(h.enabled);
        Assert.True(h.parctileLargeEnable.activeSelf && !h.parctileLargeLoad.activeSelf);

        Host.fMessage(hint, "OnMouseDown");
        // The hint lights only the first unfound object, HOs[1], and enables the controller again
        // so the meter refills.
        Assert.True(h.HOs[1].light.activeSelf && !h.HOs[2].light.activeSelf);
        Assert.True(h.enabled && h.parctileLargeLoad.activeSelf);
        Host.fRun(5.1f, 0.1f);
        Assert.False(h.HOs[1].light.activeSelf);
        Assert.InRange(h.hintProgressLarge.fillAmount, 0.05f, 0.15f); // drained, then refilling

        h.HP.fVeiwGUI();
        h.HP.fHideGUIFinish(); // within the show clip's two seconds
        Host.fRun(2.1f);
        Assert.True(h.HP.animator.enabled);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheHiddenMenuOpensRestartsAndLeavesForTheMap()
    {
        HiddenController h = fOpen(Scenes.hidden, 8).GetComponent<HiddenController>();
        GameObject menu = GameObject.Find("MenuButton");
        // The menu button toggles the window, and escape opens it too.
        Host.fMessage(menu, "OnMouseDown");
        Assert.True(h.menuWindow.activeSelf);
        Host.fMessage(menu, "OnMouseDown");
        Assert.False(h.menuWindow.activeSelf);
        Host.fPressKey("escape");
        Host.fFrame();
        Assert.True(h.menuWindow.activeSelf);

        h.fRestart();
        Host.fFrame();
        Assert.True(SceneManager.fActiveSceneIs(Scenes.hidden));
        // Restart reloads the hidden scene, so a new controller holds the gate.
        Assert.NotSame(h, HiddenController.gate);
        HiddenController.gate.fToMap();
        Host.fFrame();
        Assert.True(SceneManager.fActiveSceneIs(Scenes.map));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheJigsawScattersItsPiecesWhichSnapIntoTheirSlotsAndSave()
    {
        PuzzlesController p = fOpen(Scenes.minigame, 16).GetComponent<PuzzlesController>();
        // Level 16 opens the first jigsaw, and fMiniGame made two pieces.
        Assert.Equal(2, p.needPuzzles);
        Assert.True(p.hiders.activeSelf && MiniGameController.gate.backs[0].activeSelf);
        // By 2.4 s the pieces have gathered at the centre. 1.5 s later they stand at their scatter
        // targets and the controller is disabled.
        Host.fRun(2.4f);
        Assert.All(p.puzzles, x => Assert.Equal(Vector3.zero, x.position)); // gathered
        Host.fRun(1.5f);
        Assert.True(p.ready && !p.hiders.activeSelf && !p.enabled);
        Assert.All(p.puzzles, x => Assert.Equal(x.target, x.position)); // scattered

        PuzzlePart a = p.puzzles[0];
        fDrag(a, new Vector3(-8.2f, 0, 0));
        Assert.Equal(-8.2f, a.position.x, 3); // follows the mouse
        Host.fRun(0.5f);
        // The left border's box spans x -10 to -8, and the piece's square reaches 0.5 past its
        // centre, so a centre near -7.5 clears the border.
        Assert.InRange(a.position.x, -7.6f, -7.39f); // the left border pushed it back in
        Assert.False(a.done);

        fSolve(p);
        Assert.True(p.fanfar.activeSelf);
        Assert.Equal("Veiw", p.anim.state);
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.map)));
        // Solving level 16, the last level of pack 3 (pack 3, place 3), selects pack 4, place 0 on
        // the map.
        Assert.Equal(4, Game.packSelect);
        Assert.Equal(0, Game.levelSelect);

        Game.minigames[0] = Game.levelOpen[4, 0] = false;
        fReload();
        Assert.True(Game.minigames[0] && Game.levelOpen[4, 0]);
        // Level 16's star slot, pack 3 place 3, is saved as -1.
        Assert.Equal(-1, Game.levelStars[3, 3]);
        Assert.Equal(4, Game.packSelect);

        fLastJigsaw();
        fSolve(PuzzlesController.gate);
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.map)));
        Assert.Equal(39, Game.packSelect); // there is no pack after it
        Assert.Empty(Host.errors);
    }

    static void fSolve(PuzzlesController p)
    {
        // Each piece is dropped 0.3 and 0.2 units off its solved place. Within 0.1 s it must snap
        // exactly onto basePosition and count as done.
        foreach (PuzzlePart x in p.puzzles)
        {
            fDrag(x, (Vector3)x.basePosition + new Vector3(0.3f, 0.2f, 0));
            Host.fRun(0.1f);
            Assert.True(x.done && x.position == (Vector3)x.basePosition);
        }
    }

    /// <summary> Jigsaw 160 once more, its dialogue seen, with the last world's stars, scattered </summary>
    static void fLastJigsaw()
    {
        // Pack 39 place 3 is level 160, the last one. dialogues[10] marks its dialogue seen, and
        // levels 128 to 159 fill the last world's eight packs, 32 to 39.
        Game.packSelect = 39;
        Game.levelSelect = 3;
        Game.dialogues[10] = true;
        for (int i = 128; i < 160; i++) Game.levelStars[i / 4, i % 4] = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.minigame);
        // 4 s covers the 2.4 s gather and the 1.5 s scatter before the tests act.
        Host.fRun(4f);
    }

    [Fact]
    public void JigsawWindowsWaitForTheScatterAndSkipForItsBar()
    {
        fOpen(Scenes.minigame, 32);
        MiniGameController m = MiniGameController.gate;
        m.fHelp(true);
        // Help is refused while the pieces still gather and scatter; after 4 s it opens.
        Assert.False(m.windowHelp.activeSelf); // not before the scatter ends
        Host.fRun(4f);
        m.fHelp(true);
        Assert.True(m.windowHelp.activeSelf);
        m.fHelp(false);
        m.fHelpImage();
        Assert.True(m.backHelpImage.activeSelf && m.imageHelpButton.activeSelf);
        Host.fPressKey("escape");
        Host.fFrame();
        Assert.True(m.windowMenu.activeSelf);

        m.fSkip();
        Host.fFrame();
        // An early skip does nothing, because the bar has to fill first.
        Assert.True(SceneManager.fActiveSceneIs(Scenes.minigame));
        Assert.False(Game.minigames[1]);
        // After 58 s more the skip text takes skipColor. The skip then leaves the scene and saves
        // the jigsaw.
        Host.fRun(58f, 0.1f);
        Assert.Equal(m.skipColor, m.skip.color);
        m.fSkip();
        Host.fFrame();
        Assert.True(SceneManager.fActiveSceneIs(Scenes.dialogue)); // level 32 has a dialogue after it

        Game.minigames[1] = false;
        fReload();
        Assert.True(Game.minigames[1]);
        Assert.Equal(-1, Game.levelStars[7, 3]);

        fLastJigsaw();
        // With the 4 s fLastJigsaw already ran, this brings the scene to 60 s before the skip.
        Host.fRun(56f, 0.1f);
        MiniGameController.gate.fSkip();
        Host.fFrame();
        Assert.True(SceneManager.fActiveSceneIs(Scenes.map));
        Assert.Equal(39, Game.packSelect); // there is no pack after it
        Assert.Empty(Host.errors);
    }

    // ---- the host's part ----

    /// <summary> The start, a profile made and loaded as the profile window does, then the map's
    /// choice of a level (the levels before it open) and the scene; returns its main object </summary>
    internal static GameObject fOpen(string scene, int level)
    {
        fStart();
        ProfilerCreator.fCreateProfile("Alice");
        ProfilerSystems.fSetSelectProfile("Alice");
        ProfilerLoader.fLoadAllData();
        // Opens every level up to the chosen one. Level n is pack (n - 1) / 4, place (n - 1) % 4,
        // so level 8 selects pack 1, place 3.
        for (int i = 0; i < level; i++) Game.levelOpen[i / 4, i % 4] = true;
        Game.packSelect = (level - 1) / 4;
        Game.levelSelect = (level - 1) % 4;
        State.anyWindowsActive = false; // as the map leaves it
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        // Two frames run before the object named after the scene is returned; each builder gives
        // that name to its main object.
        Host.fFrame();
        Host.fFrame();
        return GameObject.Find(scene);
    }


    static void fDrag(PuzzlePart part, Vector3 to)
    {
        // A press at the piece's screen point and a frame come first, then a move to the target
        // and a frame, then the release and OnMouseUp. This way the piece sees the mouse both
        // where it is picked and where it is dropped.
        Host.fMouse(fScreen(part.position));
        Host.fMouseButton(0, true);
        Host.fMessage(part.gameObject, "OnMouseDown");
        Host.fFrame();
        Host.fMouse(fScreen(to));
        Host.fFrame();
        Host.fMouseButton(0, false);
        Host.fMessage(part.gameObject, "OnMouseUp");
    }

    /// <summary> World to screen for the camera fCamera makes </summary>
    static Vector3 fScreen(Vector3 w)
    {
        // k is pixels per world unit, with ten world units over the screen's height. On a
        // 600-pixel-high screen k = 60, and world (0, 1) lands 60 pixels above the centre.
        float k = Screen.height / 10f;
        return new Vector3(Screen.width / 2f + w.x * k, Screen.height / 2f + w.y * k, 0);
    }

    static GameObject fOff(string name)
    {
        // Builders make objects inactive, so a test can tell when the game shows them.
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }
    static GameObject[] fOff(string name, int count)
    {
        // Names run name0, name1 and on, so fOff("Page", 10) gives Page0 to Page9.
        return Enumerable.Range(0, count).Select(i => fOff(name + i)).ToArray();
    }
    static TextMeshProUGUI fText(string name) { return new GameObject(name).AddComponent<TextMeshProUGUI>(); }
    static Image fBar(string name)
    {
        Image i = new GameObject(name).AddComponent<Image>();
        // Bars start empty, so any fill the game adds can be seen.
        i.fillAmount = 0;
        return i;
    }

    static LoadingScreen fLoadingScreen()
    {
        LoadingScreen ls = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
        ls.loadingScreen = fOff("Loading");
        return ls;
    }

    static void fCamera()
    {
        // The MainCamera tag marks it as Unity's main camera; it sits ten units in front of the
        // scene, at z -10.
        GameObject c = new GameObject("Camera") { tag = "MainCamera" };
        c.AddComponent<Camera>();
        c.transform.position = new Vector3(0, 0, -10);
    }

    // ---- the scenes ----

    /// <summary> One cutscene per dialogue level, three pages each: the first waits for a key,
    /// the others turn by their timers </summary>
    static void fDialogue()
    {
        fAudio();
        Dialogues_Controller d = new GameObject(Scenes.dialogue).AddComponent<Dialogues_Controller>();
        d.LS = fLoadingScreen();
        d.background = new GameObject("Background").AddComponent<Image>();
        d.anim = new GameObject("Scene").AddComponent<Animator>();
        TextMeshProUGUI text = fText("Text");
        // There is one Dialogues_Data per entry of dialoguesPack, so the tests' IndexOf lookup and
        // this index agree.
        d.data = new Dialogues_Data[Game.dialoguesPack.Length];
        for (int i = 0; i < d.data.Length; i++)
        {
            string key = "dialogue_" + (i + 1).ToString("00");
            // Keys run dialogue_01, dialogue_02 and on. Only even indexes above 0, such as 2 and
            // 4, get a bean, which starts hidden.
            d.data[i] = new Dialogues_Data { key = key, pack = Game.dialoguesPack[i], bean = i % 2 == 0 && i > 0 ? fOff("Bean") : null };
            // All pages share one text object, so a test reads every page through any page's
            // windowText. Page p plays animation pagep, turns after 2 s unless it is the first,
            // and locks keys for 1 s.
            d.data[i].pages = Enumerable.Range(0, 3).Select(p => new Dialogues_Pages
            { key = key + "_page_" + (p + 1), animation = "page" + p, windowText = text, autoClick = p == 0 ? 0 : 2f, lockScreen = 1f }).ToArray();
        }
    }

    /// <summary> A vase that hides by its animation, a key that flies to the panel, and two lizards
    /// the tongs carry to the drop </summary>
    static void fHidden()
    {
        fAudio();
        fCamera();
        HiddenController h = new GameObject(Scenes.hidden).AddComponent<HiddenController>();
        h.LS = fLoadingScreen();
        h.panel_small = fOff("PanelSmall");
        h.panel_large = fOff("PanelLarge");
        h.pages = fOff("Page", 10);
        h.HP = new GameObject("GUI").AddComponent<HiddenPage>();
        h.HP.animator = h.HP.gameObject.AddComponent<Animator>();
        h.textTarget = fText("Target");
        h.textCounter = fText("Counter");
        h.textDescriptionTarget = fText("Description");
        // The four targets are the vase, the key and the two lizards.
        h.targetCount = 4;
        h.animator = h.gameObject.AddComponent<Animator>();
        h.menuWindow = fOff("Menu");
        h.toMapWindow = fOff("ToMap");
        h.restartWindow = fOff("Restart");
        h.options = fOff("Options");
        h.hintProgressSmall = fBar("HintSmall");
        h.hintProgressLarge = fBar("HintLarge");
        h.parctileSmallEnable = fOff("HintSmallReady");
        h.parctileLargeEnable = fOff("HintLargeReady");
        // The loading particles start shown and the ready ones hidden.
        h.parctileSmallLoad = new GameObject("HintSmallLoad");
        h.parctileLargeLoad = new GameObject("HintLargeLoad");
        new GameObject("Hint").AddComponent<HintObject>().HC = h;
        new GameObject("MenuButton").AddComponent<MenuObject>().HC = h;
        fFindable(h, "Vase", true);
        fFindable(h, "Key", false);

        Tongs t = new GameObject("Tongs").AddComponent<Tongs>();
        t.HC = h;
        t.trigger = new GameObject("Drop").AddComponent<TriggerEnter>();
        // Making the object with a RectTransform component makes its transform a RectTransform,
        // which the cast needs.
        t.Object = (RectTransform)new GameObject("Grip", typeof(RectTransform)).transform;
        t.counter = fText("Lizards");
        t.open = fOff("Open");
        t.close = new GameObject("Close");
        t.lizard = fOff("Carried");
        t.finishPosition = new Vector3(0, -300, 0);
        t.maxCount = 2;
        t.lizards = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Each lizard is also an ordinary hidden object, so it counts toward the four targets,
            // and its index ties it to its slot in t.lizards.
            TongsObject o = fFindable(h, "Lizard" + i, true).gameObject.AddComponent<TongsObject>();
            o.tongs = t;
            o.index = i;
            t.lizards[i] = o.gameObject;
        }
    }

    static HiddenObject fFindable(HiddenController h, string name, bool hide)
    {
        HiddenObject o = new GameObject(name).AddComponent<HiddenObject>();
        o.gameObject.AddComponent<Button>();
        o.HC = h;
        o.hide = hide;
        o.time = 1f;
        o.animator = o.gameObject.AddComponent<Animator>();
        // The animator starts disabled, so a test can see fClickHide enable it on objects that
        // hide by animation.
        o.animator.enabled = false;
        o.light = fOff(name + "Light");
        o.image = o.gameObject.AddComponent<Image>();
        o.finishImage = fOff(name + "Found");
        // A found object that flies ends here; the test compares this with its localPosition.
        o.finishPosition = new Vector3(-500, 300, 0);
        return o;
    }

    /// <summary> Two pieces, their slots (named as they are) at their solved places, the four
    /// borders at the screen's edges, and the scene's windows </summary>
    internal static void fMiniGame()
    {
        fAudio();
        fCamera();
        MiniGameController m = new GameObject("MiniGameUI").AddComponent<MiniGameController>();
        m.windowHelp = fOff("Help");
        m.windowMenu = fOff("Menu");
        m.windowToMap = fOff("ToMap");
        m.windowRestart = fOff("Restart");
        m.backHelpImage = fOff("Picture");
        m.imageHelpButton = fOff("PictureButton");
        m.progress = fBar("SkipBar");
        m.skip = fText("Skip");
        m.skipColor = new Color(1, 1, 0);
        m.backs = fOff("Back", 10);

        PuzzlesController p = new GameObject(Scenes.minigame).AddComponent<PuzzlesController>();
        p.fanfar = fOff("Fanfare");
        p.hiders = fOff("Hiders");
        p.anim = p.gameObject.AddComponent<Animator>();
        p.anim.enabled = false;
        p.useBorder = true;
        p.speed = 10f;
        p.fieldSize = new Vector2(2, 2);
        p.borderDownOffset = p.borderUpOffset = p.borderLeftOffset = p.borderRightOffset = 0.1f;
        p.final = Color.white;
        Vector2[] square = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        for (int i = 0; i < 2; i++)
        {
            // The pieces start at x 5 and x 6.5, right of the centre.
            Vector3 at = new Vector3(5f + 1.5f * i, 0, 0);
            PuzzlePart part = new GameObject("Piece" + i).AddComponent<PuzzlePart>();
            part.transform.SetParent(p.transform);
            part.transform.position = at;
            part.spriteRenderer = part.gameObject.AddComponent<SpriteRenderer>();
            part.image = part.gameObject.AddComponent<Image>();
            part.light = fOff("Light");
            part.light.transform.SetParent(part.transform);
            PolygonCollider2D c = part.gameObject.AddComponent<PolygonCollider2D>();
            // The collider is a unit square reaching 0.5 either side of the centre, which the
            // border check relies on.
            c.points = square;
            c.isTrigger = true;
            c.enabled = false;
            // Each slot box takes its piece's name and start place.
            fBox("Piece" + i, at, new Vector2(0.5f, 0.5f));
        }
        // The borders sit just outside a 16 by 10 field: the left box spans x -10 to -8, the right
        // 8 to 10, the lower y -6 to -5 and the upper 5 to 6.
        fBox("LeftBorder", new Vector3(-9, 0, 0), new Vector2(2, 12));
        fBox("RightBorder", new Vector3(9, 0, 0), new Vector2(2, 12));
        fBox("DownBorder", new Vector3(0, -5.5f, 0), new Vector2(20, 1));
        fBox("UpBorder", new Vector3(0, 5.5f, 0), new Vector2(20, 1));
    }

    static void fBox(string name, Vector3 at, Vector2 size)
    {
        BoxCollider2D b = new GameObject(name).AddComponent<BoxCollider2D>();
        b.transform.position = at;
        b.size = size;
        // Trigger colliders report overlaps but push nothing.
        b.isTrigger = true;
    }
}
