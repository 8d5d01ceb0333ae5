/*
 * Keeps the level's cards in five static lists by location (field, deck, collected, wild and
 * go-away) and runs group operations over them, such as sprite refresh, highlighting, deselection
 * and trigger setup. It also provides a one-step undo: fSave copies each card through
 * CardData.cashed along with the level counters, and fLoad pools all cards, destroys those marked
 * -1 and puts the rest back by cashIndex. A second group handles S and C cards. Removing an S
 * entry spawns an S object, and using it on a C card activates the uncovered C cards. The static
 * gate points to the instance set in Awake, and static methods route instance work through it.
 * fPrepareList must run before any list is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardStorage : MonoBehaviour
{
    public static List<CardData> cardsOnFieldList;
    public static List<CardData> cardsInDeckList;
    public static List<CardData> cardsCollectedList;
    public static List<CardData> cardsWildList;
    public static List<CardData> cardsGoAwayList;
    public static bool cleanC;
    public static bool canCancel;
    public GameObject parent;
    public GameObject s_ObjectPrefab;
    public bool s_ObjectEnable;
    public GameObject s_Object;
    public static CardStorage gate = null;

    /// <summary>
    /// These are the level counters captured by fSave. A currentValueCash of 0 also means nothing
    /// is saved, which makes fLoad do nothing.
    /// </summary>
    static int currentValueCash = 0;
    static int[] wildCash;
    static Card_GoAway lastCollectedCard;
    static int comboCash = 0;

    public bool dublAnimationEnable;

    void Awake()
    {
        gate = this;
        canCancel = false;
        s_ObjectEnable = false;
    }
    /// <summary>
    /// Recreates every list, discarding earlier contents. wildCash is sized from
    /// LevelCash.wildValues at this point, and later saves and loads copy that many entries.
    /// </summary>
    public static void fPrepareList()
    {
        cardsOnFieldList = new List<CardData>();
        cardsInDeckList = new List<CardData>();
        cardsCollectedList = new List<CardData>();
        cardsWildList = new List<CardData>();
        cardsGoAwayList = new List<CardData>();
        wildCash = new int[LevelCash.wildValues.Length];
        typeS = new List<GameObject>();
        typeC = new List<CardData>();
    }
    public static void fResetSprites()
    {
        foreach(CardData CD in cardsCollectedList)
            CD.ResetSprites();
        foreach (CardData CD in cardsOnFieldList)
            CD.ResetSprites();
        foreach (CardData CD in cardsInDeckList)
            CD.ResetSprites();
        foreach (CardData CD in cardsWildList)
            CD.ResetSprites();
        foreach (CardData CD in cardsGoAwayList)
            CD.ResetSprites();
    }
    public static void fAddCardOnField(CardData cardData)
    {
        cardsOnFieldList.Add(cardData);
    }
    public static void fRemoveCardOnField(CardData cardData)
    {
        cardsOnFieldList.Remove(cardData);
    }
    /// <summary>
    /// S objects still pending. While this list is non-empty, C cards refuse to activate.
    /// </summary>
    public static List<GameObject> typeS;
    public static List<CardData> typeC;
    public static void fAddTypeS(GameObject go)
    {
        typeS.Add(go);
        // cleanC is the flag that lets a click on a C card use the S object. Adding an S clears
        // it.
        cleanC = false;
    }
    public static void fAddTypeC(CardData cardData)
    {
        typeC.Add(cardData);
    }
    /// <summary>
    /// Every removal sets cleanC, however many S entries remain, and spawns the S object from the
    /// given sprite. The removed GameObject is expected to carry a CardData.
    /// </summary>
    public static void fRemoveTypeS(GameObject go, Sprite sprite)
    {
        typeS.Remove(go);
        cleanC = true;
        gate.fAddSObject(sprite, go.GetComponent<CardData>());
    }
    /// <summary>
    /// Overwrites the s_Object reference with a new instance under parent. While s_ObjectEnable is
    /// true, Card_Collector rejects ordinary card clicks.
    /// </summary>
    public void fAddSObject(Sprite sprite, CardData CD)
    {
        s_ObjectEnable = true;
        s_Object = Instantiate(s_ObjectPrefab);
        s_Object.transform.SetParent(parent.transform);
        s_Object.GetComponent<S_Object>().CD = CD;
        s_Object.GetComponent<S_Object>().spriteRenderer.sprite = sprite;
        s_Object.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Plays the S object's animation, then after three seconds activates each uncovered C card and
    /// destroys the S object. Invoke finds fDoEnableTypeC by name, so it must keep that name.
    /// </summary>
    public static void fEnableTypeC()
    {
        gate.s_Object.GetComponent<S_Object>().fPlayAnim();
        gate.Invoke("fDoEnableTypeC", 3f);
    }
    void fDoEnableTypeC()
    {
        foreach (CardData CD in typeC)
            if (CD.cardsUp.Count == 0)
                CD.active = true;
        fRemoveSObject();
    }
    public void fRemoveSObject()
    {
        s_ObjectEnable = false;
        Destroy(s_Object);
    }
    /// <summary>
    /// Each list stamps its cashIndex on its cards before storing their snapshots. The wild values,
    /// current value, combo and last collected card are then copied alongside.
    /// </summary>
    public static void fSave()
    {
        fSave(cardsOnFieldList, 0);
        fSave(cardsInDeckList, 1);
        fSave(cardsCollectedList, 2);
        fSave(cardsWildList, 3);
        fSave(cardsGoAwayList, 4);
        for (int i = 0; i < LevelCash.wildValues.Length; i++)
            wildCash[i] = LevelCash.wildValues[i];

        currentValueCash = LevelCash.currentValue;
        comboCash = Bonus.gate.combo;
        lastCollectedCard = LevelCash.lastCollectedCard;
    }
    static void fSave(List<CardData> cards, int index)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].cashIndex = index;
            cards[i].cash = cards[i].cashed;
        }
    }
    /// <summary>
    /// Restores the snapshot. It then re-highlights playable cards when the loaded level either has
    /// shop item 5 bought and active, or is level 1 with help enabled.
    /// </summary>
    public void fCancel()
    {
        fLoad();
        if (Game.boughtShopItem[5] && Game.activeItem && LevelLoader.loaded || Game.currentLevel == 1 && Options.help && LevelLoader.loaded)
        {
            fDeselectCards();
            fLightCard();
        }
    }
    public static void fLoad()
    {
        // Undo is refused while a window is open, during the duplicate drop, when nothing is
        // saved, or when canCancel is off. Resetting currentValueCash at the end allows one undo
        // per save.
        if (State.anyWindowsActive)
            return;
        if (gate.dublAnimationEnable)
            return;
        if (currentValueCash == 0)
            return;
        if (!canCancel)
            return;
        // Every list is emptied into one pool, so the lists can be rebuilt from each card's
        // cashIndex.
        List<CardData> allCards = new List<CardData>();
        fAddToAll(allCards, cardsOnFieldList);
        fAddToAll(allCards, cardsInDeckList);
        fAddToAll(allCards, cardsCollectedList);
        fAddToAll(allCards, cardsWildList);
        fAddToAll(allCards, cardsGoAwayList);
        fLoad(allCards);

        for (int i = 0; i < LevelCash.wildValues.Length; i++)
            LevelCash.wildValues[i] = wildCash[i];

        LevelCash.currentValue = currentValueCash;
        Bonus.gate.combo = comboCash;
        LevelCash.lastCollectedCard = lastCollectedCard;
        currentValueCash = 0;
        comboCash = 0;
        lastCollectedCard = null;

        LevelMenu.gate.fShowResetButton(false);
        AudioManager.fPlaySound(AudioKey.sound15);
        Bonus.gate.fResetEndComboButton();
    }
    static void fAddToAll(List<CardData> allCards, List<CardData> cardList)
    {
        foreach (CardData CD in cardList)
            allCards.Add(CD);
        cardList.Clear();
    }
    static void fLoad(List<CardData> allCards)
    {
        for (int i = 0; i < allCards.Count; i++)
        {
            // Cards marked -1 are unlinked from the cards beneath them and destroyed. All other
            // cards get their snapshot back through the cashed setter and rejoin the list their
            // index names.
            if (allCards[i].cashIndex == -1)
            {
                foreach (CardData CD in allCards[i].cardsDown)
                    CD.cardsUp.Remove(allCards[i]);
                Destroy(allCards[i].gameObject);
            }
            else
            {
                allCards[i].cashed = allCards[i].cash;
                switch (allCards[i].cashIndex)
                {
                    case 0:
                        cardsOnFieldList.Add(allCards[i]);
                        break;
                    case 1:
                        cardsInDeckList.Add(allCards[i]);
                        break;
                    case 2:
                        cardsCollectedList.Add(allCards[i]);
                        break;
                    case 3:
                        cardsWildList.Add(allCards[i]);
                        break;
                    case 4:
                        cardsGoAwayList.Add(allCards[i]);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Clears both highlight flags on field and collected cards. Any exception is swallowed, ending
    /// the pass early.
    /// </summary>
    public static void fDeselectCards()
    {
        try
        {
            foreach (CardData CD in cardsOnFieldList)
            {
                CD.onHover = false;
                CD.amuletHover = false;
            }
            foreach (CardData CD in cardsCollectedList)
            {
                CD.onHover = false;
                CD.amuletHover = false;
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Turns every card's collider into a trigger, except cards in the go-away list.
    /// </summary>
    public static void fEnableTriggers()
    {
        foreach (CardData CD in cardsOnFieldList)
            CD.fEnableTrigger();
        foreach (CardData CD in cardsInDeckList)
            CD.fEnableTrigger();
        foreach (CardData CD in cardsCollectedList)
            CD.fEnableTrigger();
        foreach (CardData CD in cardsWildList)
            CD.fEnableTrigger();
    }
    public static void fLightCard()
    {
        try
        {
            foreach (CardData CD in cardsOnFieldList)
            {
                // Highlights field cards that are unlocked, hold a value LevelCash accepts, and
                // are not C, S or W.
                CD.onHover = CD.unlocked && LevelCash.fValueCorrect(CD.value) && CD.type != CardType.C && CD.type != CardType.S && CD.type != CardType.W;
                CD.amuletHover = CD.unlocked && LevelCash.fValueCorrect(CD.value) && CD.type != CardType.C && CD.type != CardType.S && CD.type != CardType.W;
            }
        }
        catch
        {
        }
    }

    public bool finish;
    public Finish FINISH;
    /// <summary>
    /// Copies the field list first, so the loop stays valid even if cardsOnFieldList changes during
    /// the waits. It messages one card every 0.05 s, then waits a second before calling Finish.
    /// </summary>
    public IEnumerator fFinishLevel()
    {
        finish = true;
        List<CardData> cards = new List<CardData>();
        foreach(CardData CD in cardsOnFieldList)
            cards.Add(CD);
        foreach (CardData CD in cards)
        {
            CD.SendMessage("fFinishLevel");
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1);
        FINISH.fFinish();
    }
}
