/*
 * Drives the five heroes of the level scene through their handlers. Each test registers the level
 * with fExtras, which adds the intro pages, tooltips, store and lives the heroes need, then
 * starts, creates a profile and loads a level with the heroes open. The tests call a hero's
 * handler on the dealt cards and check the field, the pile, money and the cooldowns in
 * Heroes.heroesCurrentTimeout; a hero's object is active only while it can act. Store upgrades are
 * bought through the level's store window, and tooltips and intros are driven by mouse messages
 * and clicks.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests : MenuScene
{
    /// <summary>
    /// Shorthands over the static game state the scene fills; faceDown counts the field cards that
    /// are not active, the ones the goblin turns.
    /// </summary>
    static Heroes heroes { get { return Heroes.gate; } }
    static List<CardData> cards { get { return CardStorage.cardsOnFieldList; } }
    static List<CardData> pile { get { return CardStorage.cardsCollectedList; } }
    static int faceDown { get { return cards.Count(c => !c.active); } }

    /// <summary>
    /// What the level scene holds for these jobs besides: the heroes' intro pages (met on levels
    /// 2, 3, 5, 6 and 9) and tooltips, the store window, and the lives display.
    /// </summary>
    internal static void fExtras()
    {
        // Hero h (1 to 5) gets levels[h - 1] as its intro level and two pages keyed
        // "hero_0h_page_1" and "_2". For example, hero 3 meets on level 5 with "hero_03_page_1".
        // All pages write into the one IntroText.
        int[] levels = { 2, 3, 5, 6, 9 };
        GameObject intro = GameObject.Find("Heroes_Controller");
        TextMeshProUGUI text = new GameObject("IntroText").AddComponent<TextMeshProUGUI>();
        intro.GetComponent<Heroes_Controller>().data = Enumerable.Range(1, 5).Select(h => new Heroes_Data
        {
            level = levels[h - 1],
            pages = Enumerable.Range(1, 2).Select(p => new Heroes_Pages { key = "hero_0" + h + "_page_" + p, animation = "Page" + p, windowText = text }).ToArray()
        }).ToArray();
        // The names found here are the root objects LevelScene builds. Each of the hero bar's five
        // objects gets a Hero_Controller with a 0.5 s hover time before the tooltip, a tooltip key
        // and an inactive About window holding its text.
        GameObject[] bar = GameObject.Find("Heroes").GetComponent<Heroes>().heroes;
        for (int i = 0; i < 5; i++)
        {
            Hero_Controller h = bar[i].AddComponent<Hero_Controller>();
            h.index = i;
            h.time = 0.5f;
            h.key = "hero_txt_0" + (i + 1);
            h.keyUpdate = h.key + "_up";
            h.windowAbout = new GameObject("About" + i);
            h.windowAbout.SetActive(false);
            h.textAbout = h.windowAbout.AddComponent<TextMeshProUGUI>();
        }
        // The store made here replaces the inactive placeholder LevelMenu got in the build, and
        // the card creator and the tutorial are pointed at the same StoreController.
        GameObject store = MenuScene.fStore();
        store.GetComponent<StoreController>().CC = GameObject.Find("CardCreator").GetComponent<CardCreator>();
        GameObject.Find("LevelMenu").GetComponent<LevelMenu>().store = store;
        GameObject.Find("TutorialController").GetComponent<TutorialController>().SC = store.GetComponent<StoreController>();
        LifeController life = new GameObject("LifeController").AddComponent<LifeController>();
        life.lifesObject = new GameObject("Lifes");
        life.lifes = life.lifesObject.AddComponent<Text>();
        life.time = new GameObject("LifeTime").AddComponent<Text>();
        life.time.transform.SetParent(life.lifesObject.transform);
        life.updatingLifes = true;
    }

    /// <summary> Starts, opens the level with all heroes open and cooled down, and deals </summary>
    internal static void fEnter(int level)
    {
        // The profile load in fProfile sets Game.heroOpen from the saved data, so the heroes are
        // opened after it, and before the scene loads, which reads them.
        LevelScene.fRegister(fExtras);
        fStart();
        LevelScene.fProfile(level);
        for (int i = 0; i < 5; i++) { Game.heroOpen[i] = true; Heroes.heroesCurrentTimeout[i] = 0; }
        Assert.True(LevelScene.fLoad());
    }

    static bool[] fShown() { return heroes.heroes.Select(h => h.activeSelf).ToArray(); }

    [Fact]
    public void EachHeroActsFromItsHandlerOnTheDealtFieldThenRests()
    {
        fEnter(4);
        Assert.All(fShown(), Assert.True);

        // Every open card is set to 7 and the pile to 1, so none fits until the knight's sword
        // changes the pile's card. That card must then fit an open card and still be the pile's
        // current value.
        foreach (CardData c in cards.Where(c => c.unlocked)) c.value = 7;
        LevelCash.currentValue = pile.Last().value = 1; // no open card fits
        heroes.fKnight();
        Host.fRun(1.5f);
        Assert.Equal(pile.Last().value, LevelCash.currentValue);
        Assert.Contains(cards, c => c.unlocked && LevelCash.fValueCorrect(c.value));

        int down = faceDown;
        heroes.fGoblin();
        Host.fRun(3f);
        Assert.Equal(down - 2, faceDown);

        // Open cards are zeroed, so the golem's rocks show by giving each one a value above 0. The
        // run lasts until no Rock clone is left.
        CardData[] open = cards.Where(c => c.active).ToArray();
        foreach (CardData c in open) c.value = 0;
        heroes.fGolem();
        Host.fFrame();
        Assert.True(Host.fRunUntil(() => GameObject.Find("Rock(Clone)") == null && open.All(c => c.value > 0)));

        // The dragon's fire is readied by its handler and spent by clicking a D card: the card
        // goes to the go-away list and a plain N card stands where it was.
        CardData d = cards.First(c => c.type == CardType.D);
        Vector3 at = d.transform.position;
        heroes.fDragoon();
        Assert.True(heroes.dragonFireTail.activeSelf);
        LevelScene.fClick(d, 3f);
        Assert.DoesNotContain(d, cards);
        Assert.Contains(d, CardStorage.cardsGoAwayList);
        Assert.Contains(cards, c => c.type == CardType.N && c.transform.position == at);

        int count = cards.Count;
        heroes.fMage();
        Host.fRun(2f);
        Assert.Equal(count - 2, cards.Count);

        // After each hero's single use, all five hide and rest with these cooldowns, in hero
        // order: knight, goblin, golem, dragon, mage.
        Assert.All(fShown(), Assert.False);
        Assert.Equal(new[] { 20, 15, 25, 28, 30 }, Heroes.heroesCurrentTimeout);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ACooldownCountsDownAMoveAtATimeAndOnlyAnOpenHeroShows()
    {
        fEnter(1);
        // Closing hero 4 keeps the mage hidden throughout; store item 3 is the dragon's upgrade
        // used below.
        Game.heroOpen[4] = false;
        Game.boughtShopItem[3] = true;
        heroes.fKnight();
        Host.fRun(1.5f);
        LevelScene.fTake(cards.First(c => c.unlocked));
        heroes.fDragoon();
        LevelScene.fClick(cards.First(c => c.unlocked), 3f); // the first of the upgraded dragon's two burns
        LevelScene.fClick(LevelScene.fDeck()); // a draw ends its turn: it rests too
        // The knight stands at 19, so 18 decrements leave it at 1 and still hidden. The 19th
        // brings it to 0, and it shows again beside the unused goblin and golem.
        Assert.Equal(19, Heroes.heroesCurrentTimeout[0]);
        Assert.Equal(28, Heroes.heroesCurrentTimeout[3]);
        Assert.Equal(new[] { false, true, true, false, false }, fShown());
        for (int i = 0; i < 18; i++) heroes.fHeroDecrement();
        Assert.False(heroes.heroes[0].activeSelf);
        heroes.fHeroDecrement();
        Assert.Equal(new[] { true, true, true, false, false }, fShown());
    }

    /// <summary>
    /// The knight's and golem's charges spent (as under an earlier profile), their upgrades bought
    /// with the dragon's and mage's; each hero used; the goblin's upgrade bought before its use
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnUpgradeBoughtInTheStoreGivesItsHeroItsExtraUse(bool bought)
    {
        fEnter(4);
        Heroes.knightActive = Heroes.golemActive = 0;
        // 1000 is exactly what the five upgrades cost, as the money check after the goblin shows:
        // all of it is spent when they are bought, and none otherwise.
        Game.money = 1000;
        if (bought) fBuy(2, 0, 3, 4);
        // With its upgrade, the knight and the golem each still show after their first use and
        // hide after the second; without it they hide at once.
        for (int use = 1; use <= 2; use++)
        {
            heroes.fKnight();
            heroes.fGolem();
            Host.fRun(1.5f);
            Assert.Equal(bought && use == 1, heroes.heroes[0].activeSelf);
            Assert.Equal(bought && use == 1, heroes.heroes[2].activeSelf);
        }
        // The goblin's upgrade is bought only now, before its use, which raises the cards it turns
        // from 2 to 5.
        if (bought) fBuy(1);
        int down = faceDown;
        heroes.fGoblin();
        Host.fRun(3f);
        Assert.Equal(bought ? 0 : 1000, Game.money);
        Assert.Equal(bought ? 5 : 2, down - faceDown);

        // Each burn takes a plain open card given the pile's value. The upgraded dragon burns two;
        // otherwise only one card goes away.
        heroes.fDragoon();
        foreach (CardData c in cards.Where(c => c.unlocked && c.type == CardType.N).Take(2).ToArray())
        {
            c.value = LevelCash.currentValue;
            LevelScene.fClick(c, 3f);
        }
        Assert.Equal(bought ? 2 : 1, CardStorage.cardsGoAwayList.Count);
        int count = cards.Count;
        // The mage removes three field cards when upgraded and two otherwise.
        heroes.fMage();
        Host.fRun(2f);
        Assert.Equal(bought ? 3 : 2, count - cards.Count);
        Assert.All(fShown(), Assert.False);
    }

    /// <summary> Buys the items in the level's store window </summary>
    internal static void fBuy(params int[] items)
    {
        // Each item is clicked and confirmed with BuyYes in turn, then the window is closed, so
        // several items are bought in one visit.
        LevelMenu.gate.fStore();
        foreach (int i in items) { fClick("Item" + i); fClick("BuyYes"); }
        fClick("StoreClose");
    }

    [Fact]
    public void AHerosIntroPlaysOnceOnItsLevelThenDealsAndTheHeroIsSavedOpen()
    {
        // the first page turns by itself after 1.5 s, the second holds clicks for 1 s
        LevelScene.fRegister(() =>
        {
            // Only the knight's intro (data[0], met on level 2) gets the auto turn and the lock;
            // the other heroes keep their defaults.
            fExtras();
            Heroes_Pages[] pages = GameObject.Find("Heroes_Controller").GetComponent<Heroes_Controller>().data[0].pages;
            pages[0].autoClick = 1.5f;
            pages[1].lockScreen = 1f;
        });
        fStart();
        LevelScene.fProfile(2);
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.level);
        Host.fRun(1f);
        Heroes_Controller hc = Heroes_Controller.gate;
        TextMeshProUGUI text = hc.data[0].pages[0].windowText;
        // While the intro shows, the card parent stays inactive and the loader has not finished
        // the deal, and the first intro hero is shown.
        Assert.False(hc.cards.activeSelf || LevelLoader.loaded);
        Assert.True(hc.heroes[0].activeSelf);
        Assert.Equal(("Well met, Tester! I am the knight.", "Page1"), (text.text, hc.anim.state));
        fMouseClick();
        Assert.Equal(("My sword turns the pile's card to one you can play.", "Page2"), (text.text, hc.anim.state));
        Assert.False(hc.cards.activeSelf);
        fMouseClick(); // during the lock
        Assert.False(hc.cards.activeSelf);
        Host.fRun(1f); // past the lock and the first page's timer, which the click cancelled
        Assert.False(hc.cards.activeSelf);
        fMouseClick();
        Assert.True(hc.cards.activeSelf);
        Assert.True(Host.fRunUntil(() => LevelLoader.loaded));
        // The deal ends only after the last page is clicked past, and it lays the level's 18
        // cards.
        Assert.Equal(18, cards.Count);

        // Closing the knight in memory and reloading the profile proves the intro saved it open.
        // The next load deals without the intro holding it.
        Game.heroOpen[0] = false;
        ProfilerLoader.fLoadAllData();
        Assert.True(Game.heroOpen[0]);
        Assert.True(LevelScene.fLoad());
        Assert.Equal(0, Heroes_Controller.gate.page);
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Press, one frame for the press to be seen, release, then 0.2 s for the page to react.
    /// </summary>
    static void fMouseClick()
    {
        Host.fMouseButton(0, true);
        Host.fFrame();
        Host.fMouseButton(0, false);
        Host.fRun(0.2f);
    }

    [Fact]
    public void AHerosTooltipShowsAfterTheHoverTimeWithTheUpgradedTextOnceBought()
    {
        fEnter(1);
        GameObject knight = heroes.heroes[0];
        Hero_Controller h = knight.GetComponent<Hero_Controller>();
        // With the 0.5 s hover time, 0.3 s is too early and 0.6 s in total shows the window;
        // leaving hides it at once.
        Host.fMessage(knight, "OnMouseEnter");
        Host.fRun(0.3f);
        Assert.False(h.windowAbout.activeSelf);
        Host.fRun(0.3f);
        Assert.True(h.windowAbout.activeSelf);
        Assert.Equal("Knight: makes the pile's card fit an open card.", h.textAbout.text);
        Host.fMessage(knight, "OnMouseExit");
        Assert.False(h.windowAbout.activeSelf);

        // Leaving after 0.2 s cancels the pending tooltip, so it stays hidden even past the hover
        // time.
        Host.fMessage(knight, "OnMouseEnter");
        Host.fRun(0.2f);
        Host.fMessage(knight, "OnMouseExit");
        Host.fRun(0.5f);
        Assert.False(h.windowAbout.activeSelf);

        // Store item 0, the knight's upgrade, switches the tooltip to its upgraded text on the
        // next hover.
        Game.boughtShopItem[0] = true;
        Host.fMessage(knight, "OnMouseEnter");
        Host.fRun(0.6f);
        Assert.Equal("Knight: makes the pile's card fit an open card, twice before resting.", h.textAbout.text);
    }
}
