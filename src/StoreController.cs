/*
 * Runs the shop window. fBuy decides what a click on an item means: it switches item 5 if owned,
 * opens the confirm window if the item can be bought, or names the hero that must be opened first.
 * The chosen item is kept in selectItem, which fBuyItem then checks against Game.money, charges,
 * marks bought and saves. The wildcard, whose number is Const.wildCardsShopeValue, takes its own
 * path through fBuyWildCard. OnEnable refreshes every slot and price label, so the shop reflects
 * changes made while it was closed.
 */
using UnityEngine;
using TMPro;

public class StoreController : MonoBehaviour
{
    public GameObject curentGameObject;

    /// <summary>
    /// items_prices, items and textPrice share item numbers as indexes, and OnEnable walks all
    /// three up to items.Length.
    /// </summary>
    public int[] items_prices = new int[Const.shopeObjectCount];

    public int wildCard_prices;

    public ItemController[] items = new ItemController[Const.shopeObjectCount];

    public ItemController wildCards;

    public TextMeshProUGUI[] textPrice = new TextMeshProUGUI[Const.shopeObjectCount];

    public TextMeshProUGUI textPriceWildCards;

    public TextMeshProUGUI needOpenWord;

    public GameObject windowConfirm;

    public GameObject windowNoMoney;

    public TextMeshProUGUI confirmText;

    public GameObject windowThx;

    public GameObject windowNeedOpen;

    public CardCreator CC;

    public TextMeshProUGUI moneyText;

    /// <summary>
    /// Set only by fBuy. It starts at 0, so fBuyItem relies on an earlier fBuy that opened the
    /// confirm window.
    /// </summary>
    private int selectItem;

    void OnEnable()
    {
        wildCards.fCheckItem();

        for (int a = 0; a < items.Length; a++)
        {
            items[a].fCheckItem();
            textPrice[a].text = items_prices[a].ToString();
        }

        moneyText.text = Game.money.ToString();
        textPriceWildCards.text = wildCard_prices.ToString();
    }

    public void fOpen()
    {
        curentGameObject.SetActive(true);
    }

    public void fClose()
    {
        curentGameObject.SetActive(false);
        ProfilerSaver.fSaveShop();
        ProfilerSaver.fSaveFile();
    }

    public void fBuy(int item)
    {
        if (item == Const.wildCardsShopeValue)
        {
            // With no room for another wildcard, the click does nothing.
            if (!LevelCash.fCanAddWild())
            {
                return;
            }

            confirmText.text = Localizator.fGetRegexText("items_txt_buy_1", "%s", Localizator.fGetText("items_txt_joker")) + Localizator.fGetRegexText("items_txt_buy_2", "%s", wildCard_prices.ToString());
            windowConfirm.SetActive(true);
            selectItem = item;
            return;
        }
         

        // Owned items are not charged again. Only item 5 reacts, switching Game.activeItem, and
        // clicks on other owned items are ignored.
        if (Game.boughtShopItem[item])
        {
            if (item == 5)
            {
                if (!Game.activeItem)
                {
                    items[item].fActivate();
                }
                else
                {
                    items[item].fDeactivate();
                }
            }
        }
        else if (item < Game.heroOpen.Length && Game.heroOpen[item])
        {
            // The text key uses item + 1, so item 0 reads items_txt_hints01.
            confirmText.text = Localizator.fGetRegexText("items_txt_buy_1", "%s", Localizator.fGetText("items_txt_hints0" + (item + 1).ToString())) + Localizator.fGetRegexText("items_txt_buy_2", "%s", items_prices[item].ToString());
            windowConfirm.SetActive(true);
            selectItem = item;
        }
        else if (item >= Game.heroOpen.Length)
        {
            confirmText.text = Localizator.fGetRegexText("items_txt_buy_1", "%s", Localizator.fGetText("items_txt_hints0" + (item + 1).ToString())) + Localizator.fGetRegexText("items_txt_buy_2", "%s", items_prices[item].ToString());
            windowConfirm.SetActive(true);
            selectItem = item;
        }
        else
        {
            needOpenWord.SetText(Localizator.fGetRegexText("items_txt_hints_сlose_name", "%s", Localizator.fGetText("items_txt_hero0" + System.Convert.ToString(item + 1))));
            windowNeedOpen.SetActive(true);
        }
    }

    void fBuyWildCard()
    {
        AudioManager.fPlaySound(AudioKey.sound3);
        Game.money -= wildCard_prices;

        if (SceneManager.fActiveSceneIs(Scenes.level))
        {
            if (CC == null)
            {
                return;
            }
            // The joker is added first, so wildSlot already points at the new joker when the card
            // is created.
            LevelCash.fAddWild();
            CC.fCreateWild(LevelCash.wildValues[LevelCash.wildSlot], LevelCash.wildSlot);
        }
        else
        {
            LevelCash.fAddWild();
        }
        moneyText.text = Game.money.ToString();
        windowConfirm.SetActive(false);
        wildCards.fCheckItem();

        ProfilerSaver.fSaveShop();
        ProfilerSaver.fSaveFile();
        // Unlike fBuyItem, this also saves the levels.
        ProfilerSaver.fSaveLevels();
    }

    public void fBuyItem()
    {
        if (selectItem == Const.wildCardsShopeValue)
        {
            // A purchase fails only below zero, so it may leave exactly 0: 100 money buys a 100
            // item.
            if (Game.money - wildCard_prices < 0)
            {
                windowNoMoney.SetActive(true);
                fHideBuy();
                return;
            }
            fBuyWildCard();
            return;
        }

        if (Game.money - items_prices[selectItem] < 0)
        {
            windowNoMoney.SetActive(true);
            fHideBuy();
            return;
        }

        AudioManager.fPlaySound(AudioKey.sound3);
        Game.boughtShopItem[selectItem] = true;
        Game.money -= items_prices[selectItem];

        // Once the flag is set, fCheckItem turns the table off and the light on. For item 5 it
        // also runs fActivate or fDeactivate according to Game.activeItem.
        items[selectItem].fCheckItem();

        moneyText.text = Game.money.ToString();
        windowConfirm.SetActive(false);

        // Items 0 and 2 give the knight's and the golem's charge at once.
        if (selectItem == 0)
        {
            Heroes.knightActive = 1;
        }

        if (selectItem == 2)
        {
            Heroes.golemActive = 1;
        }

        ProfilerSaver.fSaveShop();
        ProfilerSaver.fSaveFile();
    }

    public void fHideThx()
    {
        windowThx.SetActive(false);
    }

    public void fHideBuy()
    {
        windowConfirm.SetActive(false);
    }

    public void fHideNeedOpen()
    {
        windowNeedOpen.SetActive(false);
    }

    public void fHideNoMoney()
    {
        windowNoMoney.SetActive(false);
    }
}
