/*
 * Tests reach the level through this class in a fixed order. fRegister comes before the game
 * starts, so that loading "Level" runs fBuild and the test's extra setup; fProfile comes once the
 * game has started; then fLoad waits for the deal. fBuild creates each script on a named root
 * object and wires the references between them, with prefabs for cards, coins, rocks and particles
 * made through Host.fPrefab, while the small helpers make blank sprites, inactive windows and text
 * fields. fClick, fTake and fDeck let tests play by sending the mouse messages the cards react to.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene as the game holds it, built in code (the host's part), and the way into it: a
/// profile the scripts create and load, Game set to a level, the scene loaded by name. Each
/// script sits on a root object named after it ("Main Camera" and "Cards", the card parent,
/// besides); windows start inactive and are reached through the scripts' fields.
/// </summary>
public static class LevelScene
{
    /// <summary> The card collider the layouts in Resources/Levels are made for </summary>
    public static readonly Vector2 cardSize = new Vector2(1f, 1.4f);

    /// <summary>
    /// Registers the "Level" scene, and empty Map, Dialogue, HiddenObjects and MiniGame scenes
    /// where none is registered yet; more runs at the end of each build (before Awake).
    /// </summary>
    public static void fRegister(Action more = null)
    {
        // The more action runs after fBuild, so it can find and change what was built. The other
        // four scenes are registered only when absent, so a test's own version is kept, and they
        // exist for the finish window's next-scene loads.
        Host.fRegisterScene(Scenes.level, () => { fBuild(); if (more != null) more(); });
        foreach (string s in new[] { Scenes.map, Scenes.dialogue, Scenes.hidden, Scenes.minigame })
            if (!Host.fHasScene(s)) Host.fRegisterScene(s, () => { });
    }

    /// <summary>
    /// After the start: creates the profile and loads it as the profile window does, then selects
    /// the level (1-based, over all packs) as the map does, opening it.
    /// </summary>
    public static void fProfile(int level, string name = "Tester")
    {
        ProfilerCreator.fCreateProfile(name);
        ProfilerLoader.fLoadAllData();
        // Splits the 1-based level over packs: with n = level - 1, the pack is n / levelsInPack
        // and the index is n % levelsInPack, so level 1 is always pack 0, index 0. The level is
        // then marked open so it can be loaded.
        Game.packSelect = (level - 1) / Game.levelsInPack;
        Game.levelSelect = (level - 1) % Game.levelsInPack;
        Game.levelOpen[Game.packSelect, Game.levelSelect] = true;
    }

    /// <summary>
    /// Loads the level scene and runs until the cards are dealt, turned and their overlaps known;
    /// false when the deal never ended (a hero's intro holds it)
    /// </summary>
    public static bool fLoad()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.level);
        // One frame lets the scene's scripts start before the wait; the extra half second lets the
        // turning and overlap checks settle after the loader reports done.
        Host.fFrame();
        bool dealt = Host.fRunUntil(() => LevelLoader.loaded);
        Host.fRun(0.5f);
        return dealt;
    }

    /// <summary> A left click on an object (OnMouseDown), then the frames of the given time </summary>
    public static void fClick(Component c, float wait = 0.5f)
    {
        // The button is held down while OnMouseDown is sent and for one frame, for scripts that
        // read the mouse state, and is then released.
        Host.fMouseButton(0, true);
        Host.fMessage(c.gameObject, "OnMouseDown");
        Host.fFrame();
        Host.fMouseButton(0, false);
        Host.fRun(wait);
    }

    /// <summary> Clicks a card after giving it a value one above the pile's, as a lucky deal would </summary>
    public static void fTake(CardData card)
    {
        // The value comes from the game's own step in LevelCash, so the click is a take whatever
        // value the card was dealt.
        card.value = LevelCash.fGetModifyValue(LevelCash.currentValue, 1);
        fClick(card);
    }

    /// <summary> The top card of the deck </summary>
    public static CardData fDeck() { return CardStorage.cardsInDeckList.Last(); }

    static void fBuild()
    {
        // Tagged MainCamera so Camera.main finds it, and set back at z -10 facing the cards.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        Play.fAudio();

        // Cards is both the parent new cards are created under and the object the hero intro hides
        // during the deal.
        GameObject cards = new GameObject("Cards");
        CardCreator creator = new GameObject("CardCreator").AddComponent<CardCreator>();
        creator.cardParent = cards;
        // CardConst sits on the CardCreator's object and holds blank sprites for every face,
        // effect and back.
        creator.CC = fConst(creator.gameObject);
        creator.cardPrefab = fCardPrefab();

        CardStorage storage = new GameObject("CardStorage").AddComponent<CardStorage>();
        // The storage object is also the parent of the S_Object effects it spawns.
        storage.parent = storage.gameObject;
        storage.s_ObjectPrefab = Host.fPrefab(() =>
        {
            S_Object s = new GameObject("S_Object").AddComponent<S_Object>();
            s.spriteRenderer = s.gameObject.AddComponent<SpriteRenderer>();
            s.anim = s.gameObject.AddComponent<Animator>();
            return s.gameObject;
        });

        Money money = new GameObject("Money").AddComponent<Money>();
        money.moneyLabel = fText("MoneyLabel");

        CointCreator coins = new GameObject("CointCreator").AddComponent<CointCreator>();
        coins.coins = new System.Collections.Generic.List<GameObject>();
        coins.parent = coins.gameObject;
        coins.prefab = Host.fPrefab(() =>
        {
            LevelCoin c = new GameObject("Coin").AddComponent<LevelCoin>();
            // Coins travel to a fixed finish position at speed 0.5 and carry an active Tail child.
            c.tayle = fObject("Tail", c.transform, true);
            c.finishPosition = new Vector3(6f, 4.2f, 0f);
            c.speed = 0.5f;
            return c.gameObject;
        });

        Bonus bonus = new GameObject("Bonus").AddComponent<Bonus>();
        bonus.bonusLabel = fText("BonusLabel");
        bonus.progressBar = new GameObject("ComboBar").AddComponent<Slider>();
        bonus.comboObject = fObject("Combo", null, false);
        bonus.particleParent = bonus.gameObject;
        bonus.endComboParticlePrefab = Host.fPrefab(() =>
        {
            EndComboParticle p = new GameObject("EndComboParticle").AddComponent<EndComboParticle>();
            p.tayle = fObject("Tail", p.transform, true);
            // The particle's finish position and speed are on a much larger scale than the coin's.
            p.finishPosition = new Vector3(600f, 300f, 0f);
            p.speed = 60f;
            return p.gameObject;
        });

        // Finish holds the coin creator. Its stars are children of the inactive finish window, so
        // they show only with it.
        Finish finish = new GameObject("Finish").AddComponent<Finish>();
        finish.finishWindow = fObject("FinishWindow", null, false);
        finish.blocker = fObject("FinishBlocker", null, false);
        finish.CC = coins;
        finish.starTimeout = 0.3f;
        finish.quality = fText("Quality"); finish.time = fText("Time"); finish.maxCombo = fText("MaxCombo");
        finish.money = fText("LevelMoney"); finish.getMoney = fText("GetMoney"); finish.allMoney = fText("AllMoney");
        finish.world = fText("World"); finish.level = fText("Level");
        finish.stars = Enumerable.Range(1, 3).Select(i => fObject("Star" + i, finish.finishWindow.transform, false)).ToArray();
        // Storage, trophies and the validator all share this one Finish.
        storage.FINISH = finish;

        TrophieGUI trophies = new GameObject("TrophieGUI").AddComponent<TrophieGUI>();
        trophies.trophie = fObject("Trophie", null, false);
        trophies.trophieWindow = fObject("TrophieWindow", null, false);
        trophies.trophieImage = new GameObject("TrophieImage").AddComponent<Image>();
        trophies.name = fText("TrophieName"); trophies.discription = fText("TrophieText"); trophies.reward = fText("TrophieReward");
        trophies.FINISH = finish;

        Validator validator = new GameObject("Validator").AddComponent<Validator>();
        validator.FINISH = finish;
        validator.trophieGUI = trophies;
        validator.buttonEnd = fObject("EndButton", null, false);
        // The end button calls Validator.EndGame; LevelTests invokes it through the button's
        // listener.
        validator.buttonEnd.AddComponent<Button>().onClick.AddListener(validator.EndGame);

        LevelMenu menu = new GameObject("LevelMenu").AddComponent<LevelMenu>();
        menu.menuWindow = fObject("MenuWindow", null, false);
        menu.toMapWindow = fObject("ToMapWindow", null, false);
        menu.restartWindow = fObject("RestartWindow", null, false);
        // This store is only a placeholder; HeroTests.fExtras puts a working store in its place.
        menu.store = fObject("Store", null, false);
        menu.resetButton = fObject("ResetButton", null, false);

        Heroes heroes = new GameObject("Heroes").AddComponent<Heroes>();
        // The five hero objects start inactive under Heroes and show only once a hero may act;
        // rocks spawn under Heroes too.
        heroes.heroes = Enumerable.Range(0, 5).Select(i => fObject("Hero" + i, heroes.transform, false)).ToArray();
        heroes.rockParent = heroes.gameObject;
        heroes.rockPrefab = Host.fPrefab(() =>
        {
            Rock r = new GameObject("Rock").AddComponent<Rock>();
            r.animator = r.gameObject.AddComponent<Animator>();
            r.speed = 0.5f;
            return r.gameObject;
        });
        heroes.knightSword = fObject("Sword", null, false);
        heroes.goblinStaff = fObject("Staff", null, false);
        heroes.dragonFire = fObject("DragonFire", null, false);
        heroes.dragonFireTail = fObject("DragonFireTail", null, false);
        // The sword and staff times belong to the knight and the goblin; the hero tests wait them
        // out with 1.5 s and 3 s runs.
        heroes.swordAnimationTime = 1f;
        heroes.staffAnimationTime = 2f;

        TutorialController tutorial = new GameObject("TutorialController").AddComponent<TutorialController>();
        // The tutorial opens only on level 1, from a single page with two animation steps. Its
        // Next and Back buttons are taken by child order, so Next must be created first.
        tutorial.blocker = fObject("TutorialBlocker", null, true);
        tutorial.level = new[] { 1 };
        TutorialPage page = new GameObject("TutorialPage1").AddComponent<TutorialPage>();
        page.gameObject.SetActive(false);
        page.animation = new[] { fObject("Step1", page.transform, false), fObject("Step2", page.transform, false) };
        page.buttons = fObject("TutorialButtons", null, false);
        page.buttonsOn = true;
        foreach (string b in new[] { "Next", "Back" })
            new GameObject(b, typeof(RectTransform), typeof(Image), typeof(GUI_ButtonState)).transform.SetParent(page.buttons.transform);
        page.next = page.buttons.transform.GetChild(0).GetComponent<GUI_ButtonState>();
        page.back = page.buttons.transform.GetChild(1).GetComponent<GUI_ButtonState>();
        tutorial.pages = new[] { page };

        // No hero data by default, so no intro holds the deal unless fExtras fills it in. The
        // intro and the loader refer to each other, hence the link after the loader is made.
        Heroes_Controller intro = new GameObject("Heroes_Controller").AddComponent<Heroes_Controller>();
        intro.cards = cards;
        intro.heroes = Enumerable.Range(0, 5).Select(i => fObject("HeroIntro" + i, intro.transform, false)).ToArray();
        intro.data = new Heroes_Data[0];
        intro.anim = intro.gameObject.AddComponent<Animator>();

        LevelLoader loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
        loader.levelLabel = fText("LevelLabel");
        loader.CC = creator;
        loader.TC = tutorial;
        loader.HC = intro;
        loader.startDeckPosition = new Vector3(-7f, -4.15f, -1f);
        loader.endDeckPosition = new Vector3(-4f, -4.15f, 0f);
        intro.LL = loader;

        Bonuses bonuses = new GameObject("Bonuses").AddComponent<Bonuses>();
        // A card bonus comes every 5 moves and lasts 10 s, the timings the combo test in
        // LevelTests relies on.
        bonuses.moneyBonus = 50;
        bonuses.bonusNeeded = 5;
        bonuses.bonusDeactivationTime = 10f;
        bonuses.LL = loader;
        bonuses.CC = coins;
    }

    /// <summary> The card: data, motion, collecting, animation, the type scripts, a collider, sprites </summary>
    static GameObject fCardPrefab()
    {
        // The S_ObjectCard prefab is made once and shared by every card made from the card prefab.
        GameObject sObject = Host.fPrefab(() =>
        {
            S_ObjectCard s = new GameObject("S_ObjectCard").AddComponent<S_ObjectCard>();
            s.image = s.gameObject.AddComponent<SpriteRenderer>();
            return s.gameObject;
        });
        return Host.fPrefab(() =>
        {
            GameObject card = new GameObject("Card");
            CardData cd = card.AddComponent<CardData>();
            cd.CARD_GOAWAY = card.AddComponent<Card_GoAway>();
            // Card_GoAway stays off until enabled. All the type scripts share the one CardData, so
            // a card's type changes in place, as when the tests see a C or S card become N.
            cd.CARD_GOAWAY.enabled = false;
            cd.CARD_COLLECTOR = card.AddComponent<Card_Collector>();
            cd.CARD_ANIMATION = card.AddComponent<Card_Animation>();
            cd.CARD_GOAWAY.CD = cd.CARD_COLLECTOR.CD = cd.CARD_ANIMATION.CD = cd;
            card.AddComponent<Card_N>().CD = cd;
            card.AddComponent<Card_S>().CD = cd;
            card.AddComponent<Card_C>().CD = cd;
            card.AddComponent<Card_W>().CD = cd;
            card.AddComponent<Card_K>().CD = cd;
            card.AddComponent<Card_Deck>().CD = cd;
            card.AddComponent<Card_Selector>().CD = cd;
            cd.boxCollider = card.AddComponent<BoxCollider2D>();
            // The collider uses cardSize, so the overlaps between layers in the layouts match what
            // a card covers.
            cd.boxCollider.size = cardSize;
            Card_Animation a = cd.CARD_ANIMATION;
            a.animator = card.AddComponent<Animator>();
            a.animator.enabled = false;
            // Wiggles rotate the sprites 8 degrees each way about z and back to zero, and each
            // card animation lasts 1 s.
            a.wiggles = new[] { new Vector3(0, 0, 8), new Vector3(0, 0, -8), Vector3.zero };
            a.burnTime = a.glowTime = a.lightTime = a.borderTime = a.dublTime = 1f;
            cd.currentObject = card;
            cd.currentTransform = card.transform;
            // All renderers hang from the Sprites child, whose rotation the tests read to see a
            // card turned. The selection borders and the end-combo button are direct, inactive
            // children of the card.
            cd.spritesTransform = fObject("Sprites", card.transform, true).transform;
            cd.face = fRenderer("Face", cd.spritesTransform);
            cd.num = fRenderer("Num", cd.spritesTransform);
            cd.shirt = fRenderer("Shirt", cd.spritesTransform);
            cd.effectFront = fRenderer("EffectFront", cd.spritesTransform);
            cd.effectBack = fRenderer("EffectBack", cd.spritesTransform);
            cd.bonus = fRenderer("Bonus", cd.spritesTransform);
            cd.selectionBorder = fObject("Selection", card.transform, false);
            cd.selectionBorderRed = fObject("SelectionRed", card.transform, false);
            cd.selectionBorderGreen = fObject("SelectionGreen", card.transform, false);
            cd.endComboButton = fObject("EndCombo", card.transform, false);
            cd.s_ObjectPrefab = sObject;
            cd.speed = 10f;
            return card;
        });
    }

    /// <summary> Blank sprites: 8 suits (4 a face style) and the wild faces, 6 effects by world, faces, bonuses, backs </summary>
    static CardConst fConst(GameObject on)
    {
        CardConst c = on.AddComponent<CardConst>();
        // 8 suits of 14 faces named suitN_0 to suitN_13, one wild suit of 14, and 6 effect sets of
        // 5 sprites each.
        c.suits = Enumerable.Range(0, 8).Select(i => new CardConst.CardSuit { faces = fSprites("suit" + i + "_", 14) }).ToArray();
        c.wild = new[] { new CardConst.CardSuit { faces = fSprites("wild", 14) } };
        c.Effects = Enumerable.Range(0, 6).Select(i => new CardConst.CardsSprites { name = "effect" + i, sprites = fSprites("effect" + i + "_", 5) }).ToArray();
        c.face = fSprites("face", 2);
        c.bonusSprites = fSprites("bonus", 4);
        c.backs = fSprites("back", 10);
        return c;
    }

    static Sprite[] fSprites(string name, int count)
    {
        // Each sprite is a 1x1 texture named with the prefix and its index, pivoted at the corner,
        // at 100 pixels per unit.
        return Enumerable.Range(0, count).Select(i => Sprite.Create(new Texture2D(1, 1) { name = name + i }, new Rect(0, 0, 1, 1), Vector2.zero, 100f)).ToArray();
    }

    static GameObject fObject(string name, Transform parent, bool active)
    {
        GameObject go = new GameObject(name);
        // Parenting with worldPositionStays false keeps a zero local position under the parent. An
        // inactive object is not found by GameObject.Find, so such windows are reached through
        // fields.
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static SpriteRenderer fRenderer(string name, Transform parent)
    {
        return fObject(name, parent, true).AddComponent<SpriteRenderer>();
    }

    static TextMeshProUGUI fText(string name)
    {
        // Created with a RectTransform from the start, as UI text needs one, and left unparented
        // at the root.
        return new GameObject(name, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
    }
}
