/*
 * Plays the level scene as a player would, through LevelScene. Each test registers the plain
 * scene, starts, creates a profile for a chosen level and waits for the deal. Moves are made by
 * clicking cards, the deck or the end button. The checks read the shared game lists (field, pile,
 * deck, wild and go-away cards), LevelCash's pile value, money and the saved Game arrays. fOpen
 * needs an open card of the asked type, so each test's level must deal one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    static Finish finish { get { return Validator.gate.FINISH; } }
    static List<CardData> field { get { return CardStorage.cardsOnFieldList; } }
    static List<CardData> pile { get { return CardStorage.cardsCollectedList; } }

    void fEnter(int level, bool extraCards = false)
    {
        LevelScene.fRegister();
        fStart();
        LevelScene.fProfile(level);
        // Store item 6, which adds two cards to the deck, is set after the profile load and before
        // the scene loads, so the deal sees it.
        Game.boughtShopItem[6] = extraCards;
        Assert.True(LevelScene.fLoad());
    }

    static CardData fOpen(CardType type) { return field.First(c => c.unlocked && c.type == type); }

    /// <summary> The end button's handler, then the finish flow up to its window and stars </summary>
    static void fEnd()
    {
        // Invoking the listener does not depend on the button being shown, so the finish can be
        // forced at any point.
        Validator.gate.buttonEnd.GetComponent<Button>().onClick.Invoke();
        Assert.True(Host.fRunUntil(() => finish.finishWindow.activeSelf));
        Host.fRun(1f);
    }

    [Fact]
    public void AShippedLevelIsPlayedByClicksFromTheDealToTheFinishWindowAndItsResultIsSaved()
    {
        fEnter(1);
        Status.useTrophies = false; // as on a platform without trophies: the level still finishes
        // level 1 with help on: the tutorial page opens and the playable cards are lit
        Assert.NotNull(GameObject.Find("TutorialPage1"));
        Assert.All(field, c => Assert.Equal(c.unlocked && LevelCash.fValueCorrect(c.value), c.onHover));
        // Each pass makes one move, in this order: a fitting open card, else a draw, else the end
        // button once shown, else a wait. The 100-pass cap ends the loop if the level stalls.
        for (int clicks = 0; !finish.finishWindow.activeSelf && clicks < 100; clicks++)
        {
            CardData move = field.FirstOrDefault(c => c.unlocked && LevelCash.fValueCorrect(c.value));
            if (move != null) LevelScene.fClick(move);
            else if (CardStorage.cardsInDeckList.Count > 0) LevelScene.fClick(LevelScene.fDeck());
            else if (Validator.gate.buttonEnd.activeSelf) fEnd();
            else Host.fRun(0.5f);
        }
        Assert.True(finish.finishWindow.activeSelf);
        Host.fRun(1f);
        // Level 1 is pack 0, index 0, so its stars sit at [0, 0] and the next level's lock at [0,
        // 1].
        int stars = Game.levelStars[0, 0];
        Assert.Equal(stars, finish.stars.Count(s => s.activeSelf));
        // 5 a card taken, and the deck left at the end turned into coins of 5
        Assert.Equal(5 * (18 - field.Count) + 5 * CardStorage.cardsInDeckList.Count, Money.gate.money);
        Assert.Equal(Money.gate.moneyWithBonus, Game.money);
        Assert.True(Game.levelOpen[0, 1]);

        // The saved values are spoiled in memory, so fReload has to bring back the ones the finish
        // wrote.
        Game.money = -1;
        Game.levelStars[0, 0] = -1;
        Game.levelOpen[0, 1] = false;
        fReload();
        Assert.Equal(Money.gate.moneyWithBonus, Game.money);
        Assert.Equal(stars, Game.levelStars[0, 0]);
        Assert.True(Game.levelOpen[0, 1]);
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(5, true)]
    public void TheDealLaysTheLayoutAndADeckOfItsSizeWithTwoMoreForStoreItem6(int level, bool extraCards)
    {
        fEnter(level, extraCards);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>(Game.levelWay).text);
        // The layout's root holds one element per card in deal order, so element i is compared
        // with field[i].
        XmlElement root = (XmlElement)doc.FirstChild;
        Assert.Equal(root.ChildNodes.Count, field.Count);
        for (int i = 0; i < field.Count; i++)
        {
            XmlElement e = (XmlElement)root.ChildNodes[i], p = e["position"];
            Assert.Equal(e.GetAttribute("type"), field[i].type.type);
            Assert.Equal(e.GetAttribute("layer"), field[i].layer.ToString());
            Assert.Equal(e.GetAttribute("active"), field[i].active.ToString().ToLower());
            // XML y maps to the negated z and XML z to y; for example, x 1, y 2, z -3 is expected
            // at (1, -3, -2).
            Assert.Equal(new Vector3(float.Parse(p.GetAttribute("x")), float.Parse(p.GetAttribute("z")), -float.Parse(p.GetAttribute("y"))), field[i].transform.position);
        }
        // One stock card is already on the pile, hence the + 1; item 6 adds two cards to the
        // stock.
        Assert.Equal(int.Parse(root.GetAttribute("cardsInStock")) + (extraCards ? 2 : 0), CardStorage.cardsInDeckList.Count + 1);
        Assert.Equal(LevelCash.currentValue, pile.Single().value);
        Assert.Equal("Level " + level, GameObject.Find("LevelLabel").GetComponent<TMPro.TextMeshProUGUI>().text);
    }

    [Fact]
    public void TheTopLayerIsOpenAndACoveredCardOpensWhenTheCardsAboveItGo()
    {
        fEnter(1);
        // In level 1's layout only layer 2, the top one, starts open.
        Assert.All(field, c => Assert.Equal(c.layer == 2, c.unlocked));
        CardData covered = field.First(c => c.layer == 1);
        // A top card lies over the covered one when their x positions differ by less than a card
        // width, and exactly two such cards must be its cardsUp.
        CardData[] above = field.Where(c => c.layer == 2 && Mathf.Abs(c.transform.position.x - covered.transform.position.x) < LevelScene.cardSize.x).ToArray();
        Assert.Equal(2, above.Length);
        Assert.Equal(2, covered.cardsUp.Count);
        Assert.All(above, c => Assert.Contains(c, covered.cardsUp));
        LevelScene.fTake(above[0]);
        Assert.False(covered.active);
        above[1].value = LevelCash.fGetModifyValue(LevelCash.currentValue, 1);
        // Clicking the second card with no wait catches the covered card while it still turns.
        LevelScene.fClick(above[1], 0f);
        Assert.True(covered.unlocked);
        Assert.All(field.Where(c => c.layer == 0), c => Assert.False(c.unlocked));
        // a deck draw while it still turns wiggles it as a fit: it ends turned and can be taken
        covered.value = LevelCash.fGetModifyValue(LevelCash.currentValue, 1);
        LevelScene.fClick(LevelScene.fDeck(), 2f);
        Assert.Equal(Quaternion.identity, covered.spritesTransform.localRotation);
        LevelScene.fTake(covered);
        Assert.Same(covered, pile.Last());
    }

    [Fact]
    public void ACardOneAboveOrBelowThePileIsTakenOneAndThirteenWrapAndAnotherIsRefused()
    {
        fEnter(1);
        // Each triple is pile value, card value, and 1 if taken. 5 takes 6 or 4, and 13 and 1 take
        // each other. 5 with 5, 5 with 7 and 1 with 12 are refused, and the pile value is left
        // unchanged.
        foreach (int[] t in new[] { new[] { 5, 6, 1 }, new[] { 5, 4, 1 }, new[] { 13, 1, 1 }, new[] { 1, 13, 1 }, new[] { 5, 5, 0 }, new[] { 5, 7, 0 }, new[] { 1, 12, 0 } })
        {
            // A refused card stays first among the open cards, so the next triple tries the same
            // card.
            CardData card = field.First(c => c.unlocked);
            LevelCash.currentValue = t[0];
            card.value = t[1];
            LevelScene.fClick(card);
            Assert.Equal(t[2] == 1, pile.Contains(card));
            Assert.Equal(t[2] == 1 ? t[1] : t[0], LevelCash.currentValue);
        }
    }

    [Fact]
    public void TheDeckDrawsItsTopCardFaceUpOntoThePileAndTheEndButtonShowsOnceItIsEmptyWithNoMoveLeft()
    {
        fEnter(1);
        int deck = CardStorage.cardsInDeckList.Count;
        CardData top = LevelScene.fDeck();
        LevelScene.fClick(top);
        Assert.Equal(deck - 1, CardStorage.cardsInDeckList.Count);
        Assert.Same(top, pile.Last());
        Assert.Equal(top.value, LevelCash.currentValue);
        // The drawn card ends at the pile's x position, to 3 decimals, and face up with no
        // rotation left.
        Assert.Equal(Const.finishPosition.x, top.transform.position.x, 3);
        Assert.Equal(Quaternion.identity, top.spritesTransform.localRotation);

        // the validator looks a second after a click, here on a covered card
        CardData covered = field.First(c => !c.unlocked);
        // (v + 5) % 13 + 1 is six steps on within 1 to 13: 3 gives 9, and 10 gives 3.
        foreach (CardData c in field) c.value = (LevelCash.currentValue + 5) % 13 + 1; // six away: no open card fits
        // 1.1 s outlasts the validator's one-second look. A covered card is clicked, so no move is
        // made.
        LevelScene.fClick(covered, 1.1f);
        Assert.False(Validator.gate.buttonEnd.activeSelf); // the deck still draws
        while (CardStorage.cardsInDeckList.Count > 0) LevelScene.fClick(LevelScene.fDeck());
        foreach (CardData c in field) c.value = (LevelCash.currentValue + 5) % 13 + 1;
        LevelScene.fClick(covered, 1.1f);
        Assert.True(Validator.gate.buttonEnd.activeSelf);
        LevelCash.currentValue = Const.jokerValue; // a joker on the pile: every open card is a move
        LevelScene.fClick(covered, 1.1f);
        Assert.False(Validator.gate.buttonEnd.activeSelf);
    }

    [Fact]
    public void UndoTakesBackTheLastStepOnly()
    {
        fEnter(1);
        CardData first = field.First(c => c.unlocked), second = field.Last(c => c.unlocked);
        // Two takes, then two cancels: after the first cancel undoes the second take, the next one
        // leaves first on the pile.
        LevelScene.fTake(first);
        Vector3 at = second.transform.position;
        LevelScene.fTake(second);
        CardStorage.gate.fCancel();
        Host.fRun(0.2f);
        CardStorage.gate.fCancel();
        Host.fRun(0.2f);
        Assert.Same(first, pile.Last());
        Assert.Equal(first.value, LevelCash.currentValue);
        Assert.Contains(second, field);
        Assert.True(second.unlocked);
        Assert.Equal(at, second.transform.position);
        // The undone card must be back in its neighbours' cardsUp, so its overlaps are restored
        // along with its place.
        Assert.All(second.cardsDown, c => Assert.Contains(second, c.cardsUp));
    }

    [Fact]
    public void ABCardDropsACoinOf25OnTopOfItsMoney()
    {
        fEnter(2);
        CardData b = fOpen(CardType.B);
        // One below the pile is also a take. With no wait the coin is still flying, and its 25 is
        // added to the 5 for the card, giving 30.
        b.value = LevelCash.fGetModifyValue(LevelCash.currentValue, -1);
        LevelScene.fClick(b, 0f);
        Assert.Single(CointCreator.gate.coins);
        Assert.True(Host.fRunUntil(() => CointCreator.gate.coins.Count == 0));
        Assert.Equal(30, Money.gate.money);
        Assert.Same(b, pile.Last());
    }

    [Fact]
    public void CCardsStayShutUntilTheSCardsKeyIsUsedOnThem()
    {
        fEnter(5);
        CardData s = fOpen(CardType.S), c = fOpen(CardType.C), n = fOpen(CardType.N);
        // A C card refuses even a fitting value until the key is used on it.
        LevelScene.fTake(c);
        Assert.Contains(c, field);
        // Clicking S turns it into a plain card and sets s_ObjectEnable while the key is in play;
        // a take still works meanwhile.
        LevelScene.fClick(s);
        Assert.True(s.type == CardType.N && CardStorage.gate.s_ObjectEnable);
        LevelScene.fTake(n);
        Assert.Contains(n, field);
        // Clicking C with the key opens it over 4 s into an active N card and spends the key;
        // after that it is taken like any card.
        LevelScene.fClick(c, 4f);
        Assert.True(c.type == CardType.N && c.active);
        Assert.False(CardStorage.gate.s_ObjectEnable);
        LevelScene.fTake(c);
        Assert.Same(c, pile.Last());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AWCardGoesToAFreeWildSlotAndIsPlayedFromThere()
    {
        fEnter(6);
        CardData w = fOpen(CardType.W);
        // The W card leaves the field for the first wild slot at Const.wildPosition, keeping its
        // value in wildValues[0] and setting wildCardGot[5]. A second click plays it onto the pile
        // and resets the slot to 0.
        LevelScene.fClick(w);
        Assert.DoesNotContain(w, field);
        Assert.Contains(w, CardStorage.cardsWildList);
        Assert.Equal(w.value, LevelCash.wildValues[0]);
        Assert.Equal(Const.wildPosition.x, w.transform.position.x, 3);
        Assert.True(Game.wildCardGot[5]);
        LevelScene.fClick(w);
        Assert.Same(w, pile.Last());
        Assert.Equal(w.value, LevelCash.currentValue);
        Assert.Empty(CardStorage.cardsWildList);
        Assert.Equal(0, LevelCash.wildValues[0]);
    }

    [Fact]
    public void ADCardIsTakenAndLeavesACopyOfItselfInItsPlace()
    {
        fEnter(4);
        CardData d = fOpen(CardType.D);
        Vector3 at = d.transform.position;
        LevelScene.fTake(d);
        // After a second the copy is the last field card: a plain, open N card with the taken
        // card's value, layer and position, and the same overlaps.
        Host.fRun(1f);
        CardData copy = field.Last();
        Assert.Same(d, pile.Last());
        Assert.Equal(d.value, LevelCash.currentValue);
        Assert.True(copy != d && copy.type == CardType.N && copy.unlocked);
        Assert.Equal((d.value, d.layer, at), (copy.value, copy.layer, copy.transform.position));
        Assert.NotEmpty(copy.cardsDown);
        Assert.All(copy.cardsDown, c => Assert.Contains(copy, c.cardsUp));
    }

    [Fact]
    public void AKCardBurnsWithThePilesTopCard()
    {
        fEnter(7);
        // A draw first puts a second card on the pile, so the burn leaves one beneath.
        LevelScene.fClick(LevelScene.fDeck());
        CardData under = pile[pile.Count - 2], top = pile.Last(), k = fOpen(CardType.K);
        Vector3 at = k.transform.position;
        LevelScene.fTake(k);
        Host.fRun(1.5f);
        Assert.Same(under, pile.Last());
        Assert.Equal(under.value, LevelCash.currentValue);
        Assert.Equal(new[] { k, top }, CardStorage.cardsGoAwayList);
        // Both burnt cards are moved off to the left, past x -10, and a copy of k takes its place.
        Assert.True(k.transform.position.x < -10 && top.transform.position.x < -10);
        CardData copy = field.Last();
        Assert.Equal((k.value, at), (copy.value, copy.transform.position));
    }

    [Theory]
    [InlineData(6, "1.0")]
    [InlineData(8, "1.2")]
    public void AComboPastSixRaisesTheBonusWhenTheDeckEndsItAndEveryFifthMoveDealsACardBonusWithItsOwnTimer(int takes, string bonus)
    {
        fEnter(2); // card bonuses open on level 2
        // A bonus card shows only from the sixth take on, and each take avoids bonus cards so that
        // check stays about the deal.
        for (int i = 0; i < takes; i++)
        {
            Assert.Equal(i >= 5, field.Any(c => c.bonusType != BonusType.Null));
            LevelScene.fTake(field.First(c => c.unlocked && c.bonusType == BonusType.Null));
        }
        Assert.Equal(takes, Bonus.gate.combo);
        // The draw ends the combo: 6 takes leave the bonus at 1.0, and 8 raise it to 1.2.
        LevelScene.fClick(LevelScene.fDeck(), 1f);
        Assert.Equal(0, Bonus.gate.combo);
        Assert.Equal(bonus, Bonus.gate.bonusLabel.text);

        // every fifth move deals one: the older card's bonus used on it leaves the newer card its
        // bonus, and with two out each runs out on its own timer
        CardData older = field.Single(c => c.bonusType != BonusType.Null);
        // Draws bring the move count to 8 in both cases before the older bonus card is taken.
        for (int i = takes; i < 8; i++) LevelScene.fClick(LevelScene.fDeck());
        LevelScene.fTake(older);
        Assert.Single(field, c => c.bonusType != BonusType.Null);
        while (field.Count(c => c.bonusType != BonusType.Null) < 2 && CardStorage.cardsInDeckList.Count > 0)
            LevelScene.fClick(LevelScene.fDeck());
        // Ten seconds is the bonus lifetime set in the build, after which no bonus is left on the
        // field.
        Host.fRun(10f);
        Assert.DoesNotContain(field, c => c.bonusType != BonusType.Null);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(1, 2)]
    [InlineData(2, 2)]
    [InlineData(3, 1)]
    [InlineData(4, 1)]
    [InlineData(5, 0)]
    public void TheStarsCountTheCardsLeftOnTheField(int left, int stars)
    {
        fEnter(1);
        while (field.Count > left) LevelScene.fTake(field.First(c => c.unlocked));
        fEnd();
        Assert.Equal(stars, Game.levelStars[0, 0]);
        Assert.Equal(stars, finish.stars.Count(s => s.activeSelf));
    }

    [Theory]
    [InlineData(3, "Level", 4)]
    [InlineData(4, "Dialogue", 4)]
    [InlineData(7, "HiddenObjects", 8)]
    [InlineData(12, "Map", 16)]
    [InlineData(15, "MiniGame", 16)]
    public void TheFinishWindowGoesOnToTheNextScene(int level, string scene, int next)
    {
        fEnter(level);
        fEnd();
        // The scene after a finish depends on the level: 3 stays in Level, 4 goes to Dialogue, 7
        // to HiddenObjects, 12 to Map and 15 to MiniGame, with Game.currentLevel at the expected
        // next level (12 gives 16).
        finish.fNextLevel();
        Host.fFrame();
        Assert.Equal(scene, SceneManager.fGetActiveSceneName());
        Assert.Equal(next, Game.currentLevel);
    }
}
