/*
 * Builds the map scene in code for the tests. It creates a draggable strip holding one
 * Map_PackState per pack, five beans and four star boards. It adds a level panel and a puzzle
 * panel of four buttons each, the lock notices, the store, a trophy window and the world shop, all
 * wired to one Map_Systems. Buttons call Map_Systems through listeners that capture a pack or slot
 * index. fRegister must run before the map loads, and every load calls fBuild again and overwrites
 * the static fields, so tests read them only after a load.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map scene as the game holds it, built in code (the host's part), and the scenes the map
/// routes to, empty. The parts the tests reach are kept here after each build.
/// </summary>
public static class MapScene
{
    public static Map_Systems systems;
    public static Map_PackState[] packs;
    public static Button[] levelButtons;            // the level panel's four, then the puzzle panel's four
    public static Map_StarBoard[] boards;
    public static Map_OpenWorld openWorld;
    public static Map_Beans_State[] beans;
    public static MapMove move;
    public static PackState marker;

    public static void fRegister()
    {
        Host.fRegisterScene(Scenes.map, fBuild);
        // The scenes the map may route to are empty, so a test only checks which scene became
        // active.
        foreach (string s in new[] { Scenes.level, Scenes.dialogue, Scenes.hidden, Scenes.minigame }) Host.fRegisterScene(s, () => { });
    }

    /// <summary>
    /// Every object gets a RectTransform and is parented without keeping its world position;
    /// objects made inactive start hidden, as the windows do.
    /// </summary>
    static GameObject fNew(string name, Transform parent, bool active = true)
    {
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }
    static T fNew<T>(string name, Transform parent) where T : Component { return fNew(name, parent).AddComponent<T>(); }
    static Sprite fSprite(string name) { return new Sprite { name = name }; }

    static void fBuild()
    {
        Play.fAudio();

        Transform canvas = fNew("Canvas", null).transform;
        MapData data = fNew<MapData>("MapData", canvas);
        data.packOpen = fSprite("packOpen"); data.packClose = fSprite("packClose");
        data.levelOpen = fSprite("levelOpen"); data.levelClose = fSprite("levelClose"); data.levelCloseSelect = fSprite("levelCloseSelect");
        // Ten background sprites, back0 to back9, shared by both panels' BackgroundController.
        Sprite[] backs = Enumerable.Range(0, 10).Select(i => fSprite("back" + i)).ToArray();

        // the map: packs, beans and star boards on one strip that drags and scrolls
        move = fNew<MapMove>("Map", canvas);
        move.map = (RectTransform)move.transform;
        // The strip's anchored x stays between -3200 and 0; MapTests sees one scroll step of speed
        // 300 take -3200 to -2900.
        move.min = -3200; move.max = 0; move.speed = 300;
        marker = fNew<PackState>("PackState", move.map);
        // The marker's RectTransform is also MapMove's windowState, so both work on the same rect.
        marker.windowState = move.windowState = (RectTransform)marker.transform;
        marker.State = new[] { fNew("Marker", marker.transform), fNew("MarkerLow", marker.transform) };
        marker.MM = move;

        systems = fNew<Map_Systems>("Map_Systems", canvas);
        packs = new Map_PackState[Game.packAmount];
        for (int i = 0; i < packs.Length; i++)
        {
            Map_PackState p = packs[i] = fNew<Map_PackState>("Pack" + i, move.map);
            // The index is copied into a local so each listener opens its own pack; capturing i
            // would give every listener the loop's last value.
            int pack = p.pack = i;
            // Packs sit 100 apart on x; with pack 1 selected, MapTests expects the strip at -100.
            p.transform.localPosition = new Vector3(100 * i, 0, 0);
            p.packSize = (RectTransform)p.transform;
            p.currentImage = p.gameObject.AddComponent<Image>();
            p.currentButton = p.gameObject.AddComponent<Button>();
            p.currentButton.onClick.AddListener(() => systems.fShowLevelPanel(pack));
            p.animator = p.gameObject.AddComponent<Animator>();
            // The animator starts off; MapTests reads it turning on as a newly opened pack playing
            // its opening.
            p.animator.enabled = false;
            p.animTime = 1f;
            p.MAPDATA = data;
            p.PS = marker;
            p.packNumber = fNew<TextMeshProUGUI>("Number", p.transform);
            p.starCount = fNew<TextMeshProUGUI>("Stars", p.transform);
            p.maxStarsCount = fNew<TextMeshProUGUI>("MaxStars", p.transform);
            // The id label starts hidden; hovering over the pack shows it.
            p.id_Pack = fNew("Id", p.transform, false);
            p.idPack = p.id_Pack.AddComponent<TextMeshProUGUI>();
        }
        // MapMove gets the packs' rects in pack order.
        move.pack = packs.Select(p => p.packSize).ToArray();
        beans = Enumerable.Range(0, 5).Select(i => fNew<Map_Beans_State>("Bean" + i, move.map)).ToArray();
        foreach (Map_Beans_State b in beans) b.window_items = fNew("Tooltip", b.transform, false);
        // Boards are numbered as worlds 1 to 4, each with its own Text for the star count.
        boards = Enumerable.Range(1, 4).Select(w => fNew<Map_StarBoard>("StarBoard" + w, move.map)).ToArray();
        for (int w = 0; w < 4; w++) { boards[w].world = w + 1; boards[w].starAmount = boards[w].gameObject.AddComponent<Text>(); }

        // the level and puzzle panels, each with its background
        levelButtons = new Button[8];
        GameObject[] panels = new GameObject[2];
        for (int k = 0; k < 2; k++)
        {
            GameObject panel = panels[k] = fNew(k == 0 ? "LevelPanel" : "PuzzlePanel", canvas, false);
            BackgroundController bc = panel.AddComponent<BackgroundController>();
            bc.background = panel.AddComponent<Image>();
            bc.backgroundList = backs;
            if (k == 0) systems.BC_Level = bc; else systems.BC_Puzzle = bc;
            for (int i = 0; i < 4; i++)
            {
                // Copied into a local for the listener, for the same reason as the pack index
                // above.
                int level = i;
                GameObject g = fNew("Level" + i, panel.transform);
                Button b = levelButtons[4 * k + i] = g.AddComponent<Button>();
                Image image = g.AddComponent<Image>(), face = fNew<Image>("Face", g.transform);
                // Only the puzzle panel's last slot is a minigame button; the other seven are
                // levels with three star images each.
                if (k == 1 && i == 3)
                {
                    Map_PuzzleLevelState s = g.AddComponent<Map_PuzzleLevelState>();
                    s.level = 3; s.MAPDATA = data; s.currentImage = image; s.buttonImage = face; s.currentButton = s.buttonButton = b;
                    s.buttonImageQuetion = fNew("Question", g.transform);
                    s.buttonImageDone = fNew("Done", g.transform);
                    // The minigame button calls fLoadMiniGame with slot 3; level buttons call
                    // fLoadLevel with their slot, 0 to 3.
                    b.onClick.AddListener(() => systems.fLoadMiniGame(level));
                    continue;
                }
                Map_LevelState l = g.AddComponent<Map_LevelState>();
                l.level = i; l.MAPDATA = data; l.currentImage = image; l.buttonImage = face; l.currentButton = l.buttonButton = b;
                l.starSprite = Enumerable.Range(0, 3).Select(n => fNew<Image>("Star" + n, g.transform)).ToArray();
                b.onClick.AddListener(() => systems.fLoadLevel(level));
            }
        }
        systems.levelPanel = panels[0];
        systems.levelPuzzlePanel = panels[1];
        systems.levelLockedWindow = fNew("LevelLocked", canvas, false);
        systems.levelLockedOnMapWindow = fNew("PackLocked", canvas, false);
        systems.levelLockedByStarsOnMapWindow = fNew("PackLockedByStars", canvas, false);
        systems.store = MenuScene.fStore();
        systems.beans = beans.Select(b => b.gameObject).ToArray();
        systems.moneyLabel = fNew<TextMeshProUGUI>("Money", canvas);
        systems.loading = Startup.fLoadingBar();

        TrophieGUI t = systems.trophieGUI = fNew<TrophieGUI>("TrophieGUI", canvas);
        t.trophie = fNew("Trophie", t.transform, false);
        t.trophieWindow = fNew("TrophieWindow", t.transform, false);
        t.trophieImage = t.trophieWindow.AddComponent<Image>();
        t.name = fNew<TextMeshProUGUI>("Name", t.trophieWindow.transform);
        t.discription = fNew<TextMeshProUGUI>("Description", t.trophieWindow.transform);
        t.reward = fNew<TextMeshProUGUI>("Reward", t.trophieWindow.transform);

        openWorld = fNew<Map_OpenWorld>("OpenWorld", canvas);
        // Prices per world; MapTests expects the window for pack 8 to name 1000.
        openWorld.prices = new[] { 0, 1000, 2000, 3000, 4000 };
        openWorld.worldLockedWindow = fNew("WorldLocked", canvas, false);
        openWorld.openWorldText = fNew<Text>("Text", openWorld.worldLockedWindow.transform);
        openWorld.buttonOk = fNew<GUI_ButtonState>("Ok", openWorld.worldLockedWindow.transform);
        openWorld.buttonOk.gameObject.AddComponent<Image>();
        openWorld.buttonOk.gameObject.AddComponent<Button>();

        // Every window the map can open is listed here; MapTests expects pack clicks and scrolling
        // to stop working while any of them is active, for example the store.
        fNew<WindowsController>("Windows", canvas).windows = new[] { panels[0], panels[1], systems.levelLockedWindow,
            systems.levelLockedOnMapWindow, systems.levelLockedByStarsOnMapWindow, systems.store, openWorld.worldLockedWindow, t.trophieWindow };
    }
}
