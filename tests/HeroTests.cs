using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests : Play
{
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
        int[] levels = { 2, 3, 5, 6, 9 };
        GameObject intro = GameObject.Find("Heroes_Controller");
        TextMeshProUGUI text = new GameObject("IntroText").AddComponent<TextMeshProUGUI>();
        intro.GetComponent<Heroes_Controller>().data = Enumerable.Range(1, 5).Select(h => new Heroes_Data
        {
            level = levels[h - 1],
            pages = Enumerable.Range(1, 2).Select(p => new Heroes_Pages { key = "hero_0" + h + "_page_" + p, animation = "Page" + p, windowText = text }).ToArray()
        }).ToArray();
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
    internal static void fEnter(int level, bool open = true)
    {
        LevelScene.fRegister(fExtras);
        fStart();
        LevelScene.fProfile(level);
        for (int i = 0; i < 5; i++) { Game.heroOpen[i] = open; Heroes.heroesCurrentTimeout[i] = 0; }
        Assert.True(LevelScene.fLoad());
    }

    static bool[] fShown() { return heroes.heroes.Select(h => h.activeSelf).ToArray(); }

    [Fact]
    public void EachHeroActsFromItsHandlerOnTheDealtFieldThenRests()
    {
        fEnter(4);
        Assert.All(fShown(), Assert.True);

        heroes.fKnight();
        Host.fRun(1.5f);
        Assert.Equal(pile.Last().value, LevelCash.currentValue);
        Assert.Contains(cards, c => c.unlocked && LevelCash.fValueCorrect(c.value));

        int down = faceDown;
        heroes.fGoblin();
        Host.fRun(3f);
        Assert.Equal(down - 2, faceDown);

        CardData[] open = cards.Where(c => c.active).ToArray();
        foreach (CardData c in open) c.value = 0;
        heroes.fGolem();
        Host.fFrame();
        Assert.True(Host.fRunUntil(() => GameObject.Find("Rock(Clone)") == null && open.All(c => c.value > 0)));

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

        Assert.All(fShown(), Assert.False);
        Assert.Equal(new[] { 20, 15, 25, 28, 30 }, Heroes.heroesCurrentTimeout);
        Assert.Empty(Host.errors);
    }
}
