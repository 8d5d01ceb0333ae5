/*
 * Drives the store window from the main menu, a level and the map. It covers price and money
 * texts, the confirm, no-money and need-open windows, jokers filling the four wild slots, and the
 * hint amulet that toggles card lighting. Several tests reload the profile afterwards to prove
 * that purchases and choices were saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : MenuScene
{
    [Fact]
    public void TheMainMenusStoreSellsAnItemAndAJokerAndBothStandInTheProfile()
    {
        fStartWithProfile("Ann");
        Game.money = 500;
        fClick("Store");
        StoreController s = menu.store.GetComponent<StoreController>();
        // Item 6 costs 400 and a joker 50, so the 500 drops to 100 and then to 50.
        Assert.Equal(("500", "400", "50"), (s.moneyText.text, s.textPrice[6].text, s.textPriceWildCards.text));
        fClick("Item6");
        Assert.Equal("Buy the deck amulet for 400 coins?", s.confirmText.text);
        fClick("BuyYes");
        Assert.Equal("100", s.moneyText.text);
        Assert.True(s.items[6].light.activeSelf && !s.items[6].table.activeSelf && !s.windowConfirm.activeSelf);
        fClick("Item-1");
        Assert.Equal("Buy a joker for 50 coins?", s.confirmText.text);
        fClick("BuyYes");
        // The joker fills the first wild slot with 999, and the other three stay empty.
        Assert.Equal(new[] { 999, 0, 0, 0 }, LevelCash.wildValues);
        fClick("StoreClose");

        // Spoil the values in memory first, so that only a reload from the profile can bring back
        // 50, the item and the joker.
        Game.money = -1;
        Game.boughtShopItem[6] = false;
        LevelCash.wildValues[0] = 0;
        fRestart();
        Assert.Equal((50, true, 999), (Game.money, Game.boughtShopItem[6], LevelCash.wildValues[0]));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AJokerBoughtInALevelAppearsInAFreeWildSlotAndNoneIsSoldWhenAllAreTaken()
    {
        HeroTests.fEnter(1);
        Game.money = 1000;
        HeroTests.fBuy(-1);
        Host.fRun(0.5f);
        CardData joker = CardStorage.cardsWildList.Single();
        Assert.Equal(Const.jokerValue, joker.value);
        Assert.Equal(Const.wildPosition.x, joker.transform.position.x, 3);
        HeroTests.fBuy(-1, -1, -1);
        // Four jokers at 50 each: 1000 - 200 = 800.
        Assert.Equal(800, Game.money);
        Assert.Equal(4, CardStorage.cardsWildList.Count);
        LevelMenu.gate.fStore();
        StoreController s = LevelMenu.gate.store.GetComponent<StoreController>();
        // With all four wild slots taken, the joker's table is hidden and clicking it opens no
        // confirm, so the money stays at 800.
        Assert.False(s.wildCards.table.activeSelf);
        fClick("Item-1");
        Assert.False(s.windowConfirm.activeSelf);
        fClick("StoreClose");
        Assert.Equal(800, Game.money);

        LevelScene.fClick(joker);
        Assert.Same(joker, CardStorage.cardsCollectedList.Last());
        // on a joker every open card is a move, and level 1's help lights them
        Assert.All(CardStorage.cardsOnFieldList, c => Assert.Equal(c.unlocked, c.onHover));
        CardData any = CardStorage.cardsOnFieldList.First(c => c.unlocked);
        LevelScene.fClick(any);
        Assert.Same(any, CardStorage.cardsCollectedList.Last());
        Assert.Empty(Host.errors);
    }

    /// <summary> In the map's store: the knight's item is locked until he is open; the hint amulet costs 350 </summary>
    [Theory]
    [InlineData(349)]
    [InlineData(350)]
    public void AHerosItemIsLockedUntilTheHeroIsOpenAndAnItemSellsOnlyForItsPrice(int money)
    {
        fStart();
        MapScene.fRegister();
        LevelScene.fProfile(1);
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.map);
        Host.fRun(0.1f);
        MapScene.systems.fStore();
        StoreController s = MapScene.systems.store.GetComponent<StoreController>();
        Assert.True(s.items[0].close.activeSelf);
        fClick("Item0");
        Assert.Equal("Open the knight first", s.needOpenWord.text);
        Assert.True(s.windowNeedOpen.activeSelf && !s.windowConfirm.activeSelf);
        s.fHideNeedOpen();
        fClick("StoreClose");
        Game.heroOpen[0] = true;
        MapScene.systems.fStore();
        Assert.False(s.items[0].close.activeSelf);
        fClick("Item0");
        Assert.True(s.windowConfirm.activeSelf);

        Game.money = money;
        fClick("Item5");
        fClick("BuyYes");
        // The hint amulet costs 350. With 350 it sells and leaves 0; with 349 the no-money window
        // opens and the money stays. The confirm closes either way.
        bool sold = money >= 350;
        Assert.Equal((sold ? 0 : money, sold, !sold), (Game.money, Game.boughtShopItem[5], s.windowNoMoney.activeSelf));
        Assert.False(s.windowConfirm.activeSelf);
    }

    /// <summary>
    /// Opens the level's store, clicks the bought hint amulet, which flips it, and closes the
    /// store.
    /// </summary>
    static void fToggle()
    {
        LevelMenu.gate.fStore();
        fClick("Item5");
        fClick("StoreClose");
    }

    [Fact]
    public void TheBoughtHintAmuletTogglesTheHintsInALevelAndTheChoiceIsSaved()
    {
        HeroTests.fEnter(2);
        Game.money = 350;
        HeroTests.fBuy(5);
        // These are the cards the hint should light: open ones whose value LevelCash accepts as a
        // move.
        CardData[] playable = CardStorage.cardsOnFieldList.Where(c => c.unlocked && LevelCash.fValueCorrect(c.value)).ToArray();
        Assert.All(CardStorage.cardsOnFieldList, c => Assert.Equal(playable.Contains(c), c.onHover));
        fToggle();
        Assert.False(Game.activeItem);
        Assert.All(CardStorage.cardsOnFieldList, c => Assert.False(c.onHover));
        // This is set true in memory only; the reload brings back the false that the toggle saved.
        Game.activeItem = true;
        ProfilerLoader.fLoadAllData();
        Assert.False(Game.activeItem);
        fToggle();
        Assert.True(Game.activeItem && playable.All(c => c.onHover));
    }
}
