/*
 * Runs the map built by MapScene against staged profiles. It checks how packs, stars, beans and
 * boards show the profile, and where a chosen level or Play routes. It also covers which locked
 * packs and levels open notices, buying a world, the drag and scroll bounds, and the GameSystems
 * rules for opening levels and worlds. fOpenMap creates and loads a profile, opens the first
 * levels, lets a test change the progress and then loads the map. Checks invoke button listeners
 * directly rather than going through input.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MapTests : Play
{
    /// <summary> Starts the game, creates and loads a profile as the profile window does, stages its progress, opens the map </summary>
    static void fOpenMap(int openLevels, Action progress = null)
    {
        fStart();
        MapScene.fRegister();
        ProfilerCreator.fCreateProfile("Ann");
        ProfilerLoader.fLoadAllData();
        // Level n, counted from 0, is pack n / 4, slot n % 4; for example, 6 open levels fill pack
        // 0 and slots 0 and 1 of pack 1.
        for (int i = 0; i < openLevels; i++) Game.levelOpen[i / 4, i % 4] = true;
        // (openLevels + 3) / 4 is the pack count rounded up: 6 levels mark packs 0 and 1 as
        // played-open.
        for (int p = 0; p < (openLevels + 3) / 4; p++) Game.levelPlayOpen[p] = true;
        // Runs after the defaults so a test can undo them, as the first test shuts pack 1 again.
        if (progress != null) progress();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.map);
        Host.fRun(0.1f);
    }
    static AudioSource fSound(AudioKey key)
    {
        // Picks the source for the given key from the AudioManager on the object named
        // Audio(Clone).
        return GameObject.Find("Audio(Clone)").GetComponent<AudioManager>().soundsUse.First(s => s.key == key).source;
    }
    static void fClick(int pack, int level)
    {
        MapScene.packs[pack].currentButton.onClick.Invoke();
        // Every fourth pack (3, 7, 11, …) uses the puzzle panel, whose buttons sit at 4 to 7; for
        // example, pack 7 with slot 3 clicks button 7.
        MapScene.levelButtons[((pack + 1) % 4 == 0 ? 4 : 0) + level].onClick.Invoke();
    }
    static bool fRoutedTo(string scene)
    {
        // True only if the scene becomes active within 5 s and no error was recorded.
        return Host.fRunUntil(() => SceneManager.fActiveSceneIs(scene), 5f) && Host.errors.Count == 0;
    }

    [Fact]
    public void TheMapShowsThePacksOfTheProfileAndRoutesAChosenLevel()
    {
        fOpenMap(6, () =>
        {
            Game.levelPlayOpen[1] = false;
            // Stars 3 + 2 + 1 give pack 0 six of a possible twelve, which the pack shows as 6 and
            // 12.
            Game.levelStars[0, 0] = 3; Game.levelStars[0, 1] = 2; Game.levelStars[0, 2] = 1;
            Game.packSelect = 1;
            Game.money = 300;
        });

        Map_PackState first = MapScene.packs[0], fresh = MapScene.packs[1], closed = MapScene.packs[2];
        Assert.Equal(new[] { "1", "6", "12", "packOpen" }, new[] { first.packNumber.text, first.starCount.text, first.maxStarsCount.text, first.currentImage.sprite.name });
        Assert.Equal(new[] { "", "", "packClose" }, new[] { closed.packNumber.text, closed.starCount.text, closed.currentImage.sprite.name });
        Assert.Equal(new Vector2(50, 50), closed.packSize.sizeDelta);
        Assert.Equal("300", MapScene.systems.moneyLabel.text);
        // the selected pack carries the marker, and the map scrolls to it
        Assert.True(MapScene.marker.State[0].activeSelf);
        Assert.Equal(-100f, MapScene.move.map.anchoredPosition.x);
        // a newly opened pack plays its opening once, and that is saved
        Assert.True(fresh.animator.enabled);
        Host.fRun(1f);
        Assert.False(fresh.animator.enabled);
        Assert.Equal("packOpen", fresh.currentImage.sprite.name);
        // After reloading the profile the flag is still set, which shows the opening was saved.
        fReload();
        Assert.True(Game.levelPlayOpen[1]);

        // Pack 2 is closed, so clicking it shows the pack-locked notice and plays sound52.
        closed.currentButton.onClick.Invoke();
        Assert.True(MapScene.systems.levelLockedOnMapWindow.activeSelf);
        Assert.True(fSound(AudioKey.sound52).isPlaying);
        MapScene.systems.levelLockedOnMapWindow.SetActive(false);
        Host.fFrame();

        first.currentButton.onClick.Invoke();
        // Clicking pack 0 selects it and opens the level panel with background back0.
        Assert.Equal(0, Game.packSelect);
        Assert.True(MapScene.systems.levelPanel.activeSelf);
        Assert.Equal("back0", MapScene.systems.BC_Level.background.sprite.name);
        Map_LevelState[] levels = MapScene.systems.levelPanel.GetComponentsInChildren<Map_LevelState>();
        // Star images follow the staged stars: 3, 2, 1, and none for the fourth level, which is
        // open but has no stars.
        Assert.Equal(new[] { 3, 2, 1, 0 }, levels.Select(l => l.starSprite.Count(s => s.enabled)));
        Assert.Equal("levelOpen", levels[3].currentImage.sprite.name);

        MapScene.levelButtons[0].onClick.Invoke();
        // Slot 0 of pack 0 with dialogues not done goes to Dialogue, and currentLevel counts from
        // 1.
        Assert.True(fRoutedTo(Scenes.dialogue));
        Assert.Equal(1, Game.currentLevel);
    }

    [Theory]
    // level clicked (0: Play), levels open, dialogues, hidden scenes and minigames done, the scene, the level
    [InlineData(1, 1, false, "Dialogue", 1)]
    [InlineData(1, 1, true, "Level", 1)]
    [InlineData(8, 8, false, "HiddenObjects", 8)]
    [InlineData(8, 8, true, "Level", 8)]
    [InlineData(16, 16, true, "MiniGame", 16)]
    [InlineData(33, 33, false, "Dialogue", 33)]
    [InlineData(0, 8, false, "HiddenObjects", 8)]
    [InlineData(0, 16, true, "MiniGame", 16)]
    [InlineData(0, 31, true, "Level", 31)]
    [InlineData(0, 32, true, "Level", 5)]
    public void AChosenLevelAndPlayRouteToTheRightScene(int level, int open, bool done, string scene, int expected)
    {
        fOpenMap(open, () =>
        {
            // Dialogues, hidden scenes and minigames are either all done or all not done.
            foreach (bool[] flags in new[] { Game.dialogues, Game.hidden, Game.minigames }) for (int i = 0; i < flags.Length; i++) flags[i] = done;
            // Every open level gets one star except the fifth (index 4), which gets none. The last
            // two rows show Play going to level 31 with 31 open, but to level 5 once all 32 are
            // open.
            for (int i = 0; i < open; i++) Game.levelStars[i / 4, i % 4] = i == 4 ? 0 : 1;
        });

        if (level == 0) MapScene.systems.fPlay();
        else fClick((level - 1) / 4, (level - 1) % 4);

        Assert.True(fRoutedTo(scene));
        Assert.Equal(expected, Game.currentLevel);
    }

    [Fact]
    public void LockedPacksAndLevelsOpenTheirNotices()
    {
        fOpenMap(5);

        // Pack 8 starts the second world; with only 5 levels open, clicking it shows the stars
        // notice, not the plain pack-locked one.
        Map_PackState world2 = MapScene.packs[8];
        Host.fMessage(world2.gameObject, "OnPointerEnter", new PointerEventData());
        Assert.True(world2.id_Pack.activeSelf);
        // The id label shows the pack number counted from 1, here 9.
        Assert.Equal("9", world2.idPack.text);
        Host.fMessage(world2.gameObject, "OnPointerExit", new PointerEventData());
        Assert.False(world2.id_Pack.activeSelf);

        world2.currentButton.onClick.Invoke();
        Assert.True(MapScene.systems.levelLockedByStarsOnMapWindow.activeSelf);
        Assert.False(MapScene.systems.levelLockedOnMapWindow.activeSelf);
        Host.fFrame();
        // while a notice shows, the packs don't answer
        MapScene.packs[0].currentButton.onClick.Invoke();
        Assert.False(MapScene.systems.levelPanel.activeSelf);
        MapScene.systems.levelLockedByStarsOnMapWindow.SetActive(false);
        Host.fFrame();

        // Pack 1 slot 1 is level 6, beyond the 5 open. It shows the level-locked notice, keeps the
        // closed sprite, and no scene loads even after a second.
        fClick(1, 1);
        Assert.True(MapScene.systems.levelLockedWindow.activeSelf);
        Assert.Equal("levelClose", MapScene.levelButtons[1].GetComponent<Map_LevelState>().currentImage.sprite.name);
        Host.fRun(1f);
        Assert.Equal(Scenes.map, SceneManager.fGetActiveSceneName());
    }

    [Fact]
    public void APuzzlePackOpensItsPanelWithItsBackAndMinigameState()
    {
        // All 32 levels of the first world are open, minigame 1 is done, and pack 3 has three
        // stars on each of its levels.
        fOpenMap(32, () => { Game.minigames[1] = true; for (int i = 0; i < 4; i++) Game.levelStars[3, i] = 3; });

        // Pack 7 is a fourth pack, so it opens the puzzle panel instead of the level panel, and
        // its minigame slot shows the done mark.
        MapScene.packs[7].currentButton.onClick.Invoke();
        Assert.True(MapScene.systems.levelPuzzlePanel.activeSelf);
        Assert.False(MapScene.systems.levelPanel.activeSelf);
        Assert.Equal("back1", MapScene.systems.BC_Puzzle.background.sprite.name);
        Map_PuzzleLevelState puzzle = MapScene.systems.levelPuzzlePanel.GetComponentInChildren<Map_PuzzleLevelState>();
        Assert.True(puzzle.buttonImageDone.activeSelf);
        Assert.False(puzzle.buttonImageQuetion.activeSelf);
        // every fourth pack counts three stars less
        Assert.Equal(new[] { "9", "9" }, new[] { MapScene.packs[3].starCount.text, MapScene.packs[3].maxStarsCount.text });
    }

    [Fact]
    public void BeansAndStarBoardsShowTheProfile()
    {
        // 33 levels at two stars each, 66 in total, with only bean 1 open.
        fOpenMap(33, () => { Game.beansOpen[1] = true; for (int i = 0; i < 33; i++) Game.levelStars[i / 4, i % 4] = 2; });

        Assert.Equal(new[] { false, true, false, false, false }, MapScene.beans.Select(b => b.gameObject.activeSelf));
        Map_Beans_State bean = MapScene.beans[1];
        Host.fMessage(bean.gameObject, "OnPointerEnter", new PointerEventData());
        // The tooltip waits: it is not shown after 0.4 s of hover but is shown by 0.6 s, and it
        // hides at once on exit.
        Host.fRun(0.4f);
        Assert.False(bean.window_items.activeSelf);
        Host.fRun(0.2f);
        Assert.True(bean.window_items.activeSelf);
        Host.fMessage(bean.gameObject, "OnPointerExit", new PointerEventData());
        Assert.False(bean.window_items.activeSelf);
        // an open world its own stars, at the next gate all stars against its cost, then the costs
        Assert.Equal(new[] { "2/96", "66/180", "270", "360" }, MapScene.boards.Select(b => b.starAmount.text));
    }

    [Fact]
    public void BuyingAWorldOpensItsLevelsTakesThePriceSavesAndReloadsTheMap()
    {
        fOpenMap(4, () => Game.money = 999);
        Map_OpenWorld shop = MapScene.openWorld;
        // With 999 money the Ok button is off; with 1500 it is on and the text names the price,
        // 1000.
        shop.fShowWindow(8);
        Assert.False(shop.buttonOk.buttonButton.interactable);
        shop.worldLockedWindow.SetActive(false);

        Game.money = 1500;
        shop.fShowWindow(8);
        Assert.True(shop.buttonOk.buttonButton.interactable);
        Assert.Contains("1000", shop.openWorldText.text);
        shop.fOpenWorld();
        Host.fRun(0.1f);
        // Buying reloads the map, so MapScene now holds a new Map_OpenWorld; pack 8 shows its
        // number while pack 16 stays closed.
        Assert.NotSame(shop, MapScene.openWorld);
        Assert.Equal("9", MapScene.packs[8].packNumber.text);
        Assert.Equal("", MapScene.packs[16].packNumber.text);
        fReload();
        // 1500 less the 1000 price leaves 500 saved, and the reload shows levels open up to the
        // last slot of pack 15.
        Assert.Equal(500, Game.money);
        Assert.True(Game.levelOpen[15, 3]);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheMapDragsAndScrollsWithinItsBounds()
    {
        fOpenMap(1);
        RectTransform map = MapScene.move.map;
        Host.fMouse(new Vector3(640, 300, 0));
        Host.fMouseButton(0, true);
        Host.fMessage(map.gameObject, "OnPointerDown", new PointerEventData());
        // Dragging 240 px left moves the strip by -240 × 1366 / Screen.width; dragging far past
        // the end stops at the -3200 minimum.
        Host.fMouse(new Vector3(400, 300, 0));
        Host.fFrame();
        Assert.Equal(-240f / Screen.width * 1366, map.anchoredPosition.x, 3);
        Host.fMouse(new Vector3(-9000, 300, 0));
        Host.fFrame();
        Assert.Equal(-3200f, map.anchoredPosition.x);
        // After the button is released, moving the mouse no longer drags.
        Host.fMouseButton(0, false);
        Host.fFrame();
        Host.fMouse(new Vector3(640, 300, 0));
        Host.fFrame();
        Assert.Equal(-3200f, map.anchoredPosition.x);

        // One scroll step moves the strip 300 to the right, from -3200 to -2900; a large step
        // stops at the 0 maximum.
        Host.fScroll(1f);
        Host.fFrame();
        Assert.Equal(-2900f, map.anchoredPosition.x);
        Host.fScroll(100f);
        Host.fFrame();
        Assert.Equal(0f, map.anchoredPosition.x);
        // not while a window shows
        MapScene.systems.store.SetActive(true);
        Host.fFrame();
        Host.fScroll(-1f);
        Host.fFrame();
        Assert.Equal(0f, map.anchoredPosition.x);
    }

    [Fact]
    public void GameSystemsOpenLevelsAndWorldsByTheirRules()
    {
        fStart();
        ProfilerCreator.fCreateProfile("Ann");
        ProfilerLoader.fLoadAllData();

        // fGetNextLevel takes a pack and a slot: pack 0 slot 3 gives pack 1 slot 0, and pack 39
        // slot 3 gives 40, 0.
        Assert.Equal(new[] { 1, 0 }, GameSystems.fGetNextLevel(0, 3));
        Assert.Equal(new[] { 40, 0 }, GameSystems.fGetNextLevel(39, 3));
        GameSystems.fOpenNextLevel(0, 0);
        Assert.True(Game.levelOpen[0, 1]);
        // After opening pack 0 slot 1, that is the highest open level.
        Assert.Equal(new[] { 0, 1 }, GameSystems.fGetMaxOpenLevel());

        // the first world all open, 29 of its 32 levels with stars; a stray open level further on
        for (int i = 0; i < 32; i++) { Game.levelOpen[i / 4, i % 4] = true; Game.levelStars[i / 4, i % 4] = i < 29 ? 2 : 0; }
        Game.levelOpen[20, 0] = true;
        // The stray open level at pack 20 does not count: the highest is 7, 3, the end of the
        // first world.
        Assert.Equal(new[] { 7, 3 }, GameSystems.fGetMaxOpenLevel());
        // 29 levels × 2 gives 58 in all; pack 0 has 4 × 2 = 8; in pack 7 only its first level
        // (index 28) has stars, giving 2.
        Assert.Equal(new[] { 58, 8, 2 }, new[] { GameSystems.fGetAllStars(), GameSystems.fGetAllStars(0), GameSystems.fGetAllStars(7) });
        Game.packSelect = 7;
        // Until slot 3 of pack 7 has a star, the next world stays shut and fOpenNextLevel does not
        // open pack 8 slot 0; with one star it does.
        Assert.False(GameSystems.fCanOpenNextWorld());
        GameSystems.fOpenNextLevel(7, 3);
        Assert.False(Game.levelOpen[8, 0]);
        Game.levelSelect = 3;
        GameSystems.fIncrementLevel(); // the next world is shut: the same pack, from its first level
        Assert.Equal(new[] { 7, 0 }, new[] { Game.packSelect, Game.levelSelect });
        Game.levelStars[7, 3] = 1;
        Assert.True(GameSystems.fCanOpenNextWorld());
        GameSystems.fOpenNextLevel(7, 3);
        Assert.True(Game.levelOpen[8, 0]);

        Game.packSelect = 2;
        Game.levelSelect = 3;
        GameSystems.fIncrementLevel();
        // From pack 2 slot 3 the next is pack 3 slot 0, so currentLevel is 3 × 4 + 0 + 1 = 13.
        Assert.Equal(new[] { 3, 0, 13 }, new[] { Game.packSelect, Game.levelSelect, Game.currentLevel });
    }
}
