/*
 * Tests the trophy system end to end through the menu harness: the first test earns trophies on a
 * profile and walks the map popup and its reward, the second drives the earning rules from profile
 * fields and hero and combo events, and the third saves a trophy and checks the trophy room's
 * cups, tooltip and page sliding. fRoom builds the room's objects when the trophies scene loads,
 * and keeps them in the static fields so the third test can inspect them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 13: trophies earned by the profile's progress pop on the map, the trophy room shows them
/// from the profile file, and the rules that earn them.
/// </summary>
public class TrophyTests : MenuScene
{
    /// <summary>
    /// Set by fRoom each time the trophies scene is built, so they point at the current room only
    /// after that scene has loaded.
    /// </summary>
    static TrophiesRoom room;
    static TrophieObj[] cups;
    static GameObject tooltip;

    static int[] fEarned()
    {
        // The static check runs first so that trophies judged from profile fields are up to date
        // before fTrophieDone reads them.
        TrophiesController.fCheckStaticTrophies();
        return Enumerable.Range(0, TrophiesController.trophies.Length).Where(TrophiesController.fTrophieDone).ToArray();
    }
    /// <summary> Gives world w (its 32 levels) n stars </summary>
    static void fWorldStars(int w, int n)
    {
        // Cell i goes to row w * 8 + i / 4, slot i % 4, and gets min(3, max(0, n - 3i)). For n =
        // 89, cells 0 to 28 get 3 and cell 29 gets 2, which makes 89. For n = 90, cell 29 gets 3,
        // which makes 90.
        for (int i = 0; i < 32; i++) Game.levelStars[w * 8 + i / 4, i % 4] = Math.Min(3, Math.Max(0, n - 3 * i));
    }

    [Fact]
    public void TheMapPopsEachEarnedTrophyOncePaysItsRewardAndSaves()
    {
        fStartWithProfile("Ann");
        MapScene.fRegister();
        // Ten hidden scenes and a single minigame are enough to earn trophies 0 and 1, which pop
        // in that order.
        for (int i = 0; i < 10; i++) Game.hidden[i] = true;
        Game.minigames[0] = true;
        int money = Game.money;
        fClick("Play");
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.map)));
        Host.fFrame();

        TrophieGUI t = MapScene.systems.trophieGUI;
        Assert.True(t.trophie.activeSelf);
        Assert.Equal(new[] { "All hidden", "Find the objects in every hidden scene", "100 coins" }, new[] { t.name.text, t.discription.text, t.reward.text });
        // The reward is paid when the popup shows, before the player opens its window.
        Assert.Equal(money + 100, Game.money);
        t.fShowWindow();
        Assert.True(t.trophieWindow.activeSelf && !t.trophie.activeSelf);
        // Moving on pays the second reward: 100 for the first trophy plus 50 for the second gives
        // 150.
        t.fNextTrophie();
        Assert.True(t.trophie.activeSelf && !t.trophieWindow.activeSelf);
        Assert.Equal("Puzzler", t.name.text);
        Assert.Equal(money + 150, Game.money);

        // a level's trophy window runs its Finish after the last one
        LevelLoader.finish = false;
        // A coin list and a Finish with a hidden blocker give Finish what it needs to run when the
        // last trophy window closes. The blocker becoming active shows that it ran.
        new GameObject("Coins").AddComponent<CointCreator>().coins = new List<GameObject> { new GameObject("Coin") };
        t.FINISH = new GameObject("Finish").AddComponent<Finish>();
        t.FINISH.blocker = new GameObject("Blocker");
        t.FINISH.blocker.SetActive(false);
        t.fShowWindow();
        t.fNextTrophie();
        Assert.False(t.trophie.activeSelf || t.trophieWindow.activeSelf);
        Assert.True(LevelLoader.finish && t.FINISH.blocker.activeSelf);

        // After a reload, the money and the showed flags come back from the save, so only trophies
        // 0 and 1 count as done.
        fReload();
        Assert.Equal(money + 150, Game.money);
        Assert.True(TrophiesController.trophies[0].showed && TrophiesController.trophies[1].showed);
        Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 15).Where(TrophiesController.fTrophieDone));
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.map);
        Host.fRun(0.1f);
        // The showed flags stop a second popup and a second payment when the map loads again.
        Assert.False(MapScene.systems.trophieGUI.trophie.activeSelf); // shown once only
        Assert.Equal(money + 150, Game.money);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TheRulesEarnTrophiesFromTheProfileAndFromEvents()
    {
        // This mage use counts toward trophy 11 from the start, so the later hero loop reaches ten
        // mage uses one round early.
        HeroTests.fEnter(1); // a level under a new profile: the mage used, the level ended
        Heroes.gate.fMage();
        Validator.gate.EndGame();
        Assert.True(Host.fRunUntil(() => Validator.gate.FINISH.finishWindow.activeSelf));
        fReload();
        Assert.Equal(1, TrophiesController.trophies[11].amount);
        Assert.Empty(fEarned());

        // one short of each
        for (int i = 0; i < 9; i++) Game.hidden[i] = Game.minigames[i] = true;
        for (int i = 0; i < 6; i++) Game.boughtShopItem[i] = true;
        for (int i = 0; i < 4; i++) Game.beansOpen[i] = true;
        for (int w = 0; w < 5; w++) fWorldStars(w, 89);
        Game.money = 4999;
        Assert.Equal(new[] { 1 }, fEarned());

        Game.hidden[9] = Game.minigames[9] = Game.boughtShopItem[6] = Game.beansOpen[4] = true;
        Game.money = 5000;
        // Only world 2 reaching 90 stars earns trophy 13. Trophy 14 waits until all five worlds
        // reach 90.
        fWorldStars(2, 90);
        Assert.Equal(new[] { 0, 1, 3, 4, 5, 6, 13 }, fEarned());
        for (int w = 0; w < 5; w++) fWorldStars(w, 90);
        // Once a trophy is earned it stays earned, so dropping the money to zero takes nothing
        // away.
        Game.money = 0; // the money trophy stays earned
        Assert.Equal(new[] { 0, 1, 3, 4, 5, 6, 13, 14 }, fEarned());

        Action[] heroes = { TrophiesController.fAddKnight, TrophiesController.fAddGoblin, TrophiesController.fAddGolem,
            TrophiesController.fAddDragon, TrophiesController.fAddMage };
        for (int i = 0; i < 9; i++) foreach (Action a in heroes) a();
        // A combo of 14 earns nothing new. A combo of 15 earns a trophy.
        TrophiesController.fAddCombo(14);
        Assert.Equal(new[] { 0, 1, 3, 4, 5, 6, 11, 13, 14 }, fEarned()); // the mage's tenth use was the level's
        foreach (Action a in heroes) a();
        TrophiesController.fAddCombo(15);
        // After a tenth use of every hero and a combo of 15, every trophy except 12 is earned.
        Assert.Equal(Enumerable.Range(0, 15).Where(i => i != 12), fEarned());
    }

    [Fact]
    public void TheTrophyRoomShowsTheSavedTrophiesAndSlidesItsPages()
    {
        fStartWithProfile("Ann");
        // Trophy 6 is saved with an amount of 1 and read back on restart. Its cup is then the only
        // one showing its icon.
        TrophiesController.trophies[6].amount = 1;
        ProfilerSaver.fSaveTrophies();
        ProfilerSaver.fSaveFile();
        fRestart(); // reads it back from the profile file
        Host.fRegisterScene(Scenes.trophies, fRoom);
        fClick("Trophies");
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.trophies)));
        Host.fFrame();
        Assert.Equal(new[] { 6 }, cups.Where(c => c.icon.activeSelf).Select(c => c.key));
        Assert.Equal("on", room.pagins[0].sprite.name);

        Host.fMessage(cups[6].gameObject, "OnPointerEnter", new PointerEventData());
        Assert.True(tooltip.activeSelf);
        Assert.Equal("Star world", cups[6].name.text);
        Assert.Equal("Earn nearly every star of a world", cups[6].description.text);
        Host.fMessage(cups[6].gameObject, "OnPointerExit", new PointerEventData());
        Assert.False(tooltip.activeSelf);

        // On the first page, Previous leaves the pages where they are.
        fClick("Previous"); // already on the first page
        Assert.Equal(0f, room.pages[0].anchoredPosition.x);
        fClick("Next");
        Assert.True(TrophiesRoom.move);
        Host.fMessage(cups[7].gameObject, "OnPointerEnter", new PointerEventData());
        // Pointer events are ignored while the pages slide, so the tooltip stays hidden.
        Assert.False(tooltip.activeSelf); // not while the pages slide
        Host.fRun(1f);
        Assert.False(TrophiesRoom.move);
        // One Next moves every page left by step_page, 800, and the marker moves to page 1.
        Assert.Equal(new[] { -800f, 0f, 800f }, room.pages.Select(p => p.anchoredPosition.x));
        Assert.Equal(new[] { "off", "on", "off" }, room.pagins.Select(p => p.sprite.name));
        fClick("Next");
        // The second Next is ignored because the pages are already on the last one, so the pages
        // end up 1600 from where they started.
        fClick("Next"); // already on the last page
        Host.fRun(1f);
        Assert.Equal(new[] { -1600f, -800f, 0f }, room.pages.Select(p => p.anchoredPosition.x));
        Assert.Equal("on", room.pagins[2].sprite.name);
        fClick("Previous");
        Host.fRun(1f);
        Assert.Equal(-800f, room.pages[0].anchoredPosition.x);

        fClick("Back");
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.mainMenu)));
        Assert.Empty(Host.errors);
    }

    /// <summary> The trophy room: three pages of five trophies, a marker a page, one tooltip </summary>
    static void fRoom()
    {
        room = fNew("Room", null).AddComponent<TrophiesRoom>();
        room.loading = Startup.fLoadingBar();
        // The step matches the 800 spacing of the pages below, so one page move brings the next
        // page to 0.
        room.step_page = 800f;
        room.speed = 50f;
        room.pagins_on = new Sprite { name = "on" };
        room.pagins_off = new Sprite { name = "off" };
        tooltip = fNew("Tooltip", room.transform, false);
        TextMeshProUGUI title = fNew("Title", tooltip.transform).AddComponent<TextMeshProUGUI>();
        TextMeshProUGUI text = fNew("Text", tooltip.transform).AddComponent<TextMeshProUGUI>();
        room.pages = new RectTransform[3];
        room.pagins = new Image[3];
        // The cups are keyed 0 to 14, five to a page. They all share one tooltip and its title and
        // text, so hovering any cup rewrites the same two labels.
        cups = new TrophieObj[15];
        for (int p = 0; p < 3; p++)
        {
            room.pages[p] = (RectTransform)fNew("Page" + p, room.transform).transform;
            room.pages[p].anchoredPosition = new Vector2(800f * p, 0f);
            room.pagins[p] = fNew("Marker" + p, room.transform).AddComponent<Image>();
            for (int k = 5 * p; k < 5 * p + 5; k++)
            {
                TrophieObj c = cups[k] = fNew("Trophie" + k, room.pages[p]).AddComponent<TrophieObj>();
                c.key = k;
                c.rect = (RectTransform)c.transform;
                c.icon = fNew("Icon", c.transform);
                c.window = tooltip;
                c.name = title;
                c.description = text;
            }
        }
        // fClick finds these buttons by name, and each one calls the matching room method.
        fButton("Next", room.transform, room.fNextPage);
        fButton("Previous", room.transform, room.fPreviousPage);
        fButton("Back", room.transform, room.fBack);
    }
}
