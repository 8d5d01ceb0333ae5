/*
 * Runs the hero abilities on a level. Each ability is refused while a window is open or a card
 * object or duplicate animation is busy; otherwise it saves the card state first, then acts and
 * starts or defers that hero's cooldown. Cooldowns count calls to fHeroDecrement, not time, and a
 * hero's button shows only when its cooldown is 0 and the hero is open. Bought upgrades give the
 * knight and golem one extra use before cooldown, let the goblin and mage affect more cards, and
 * give the dragon a second charge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Heroes : MonoBehaviour
{
    public static Heroes gate;
    /// <summary>
    /// Static, so these counts are shared by every instance; the knight and golem values are extra
    /// uses left, and dragonActive holds the dragon's charges.
    /// </summary>
    public static int golemActive = 1, knightActive = 1, dragonActive = 0;
    /// <summary>
    /// Remaining cooldown per hero, indexed knight 0, goblin 1, golem 2, dragon 3, mage 4.
    /// </summary>
    public static int[] heroesCurrentTimeout = new int[Const.heroCount];
    /// <summary>
    /// Cooldown lengths by the same index; for example, the golem waits 25 decrements.
    /// </summary>
    static int[] heroesTimeout = new int[] { 20, 15, 25, 28, 30 };
    
    public GameObject[] heroes;
    public GameObject rockPrefab, rockParent;
    public GameObject knightSword, goblinStaff;

    public GameObject dragonFire, dragonFireTail;
    public float swordAnimationTime, staffAnimationTime;

    public bool isActiveDragon;

    private int amount;
    private List<CardData> deactiveCards;

    public void fHeroDecrement()
    {
        // Counts each running cooldown down by one and never goes below 0.
        for (int i = 0; i < Const.heroCount; i++)
        {
            if (heroesCurrentTimeout[i] > 0)
                heroesCurrentTimeout[i] -= 1;
        }

        // The knight's extra use is refilled only when its cooldown is over and its button was
        // hidden; the golem follows the same rule.
        if (heroesCurrentTimeout[0] == 0 && !heroes[0].activeInHierarchy)
        {
            knightActive = 1;
        }
        if (heroesCurrentTimeout[2] == 0 && !heroes[2].activeInHierarchy)
        {
            golemActive = 1;
        }
        fSetHeroActive();
    }
    void fSetHeroActive()
    {
        for(int i = 0; i < Const.heroCount; i++)
        {
            heroes[i].SetActive(fHeroActive(i));
        }
    }

    bool fHeroActive(int hero)
    {
        // A hero is usable only when it is open in the profile and off cooldown.
        return (heroesCurrentTimeout[hero] == 0 && Game.heroOpen[hero]);
    }

    public void fStartHeroTimeout(int hero)
    {
        heroesCurrentTimeout[hero] = heroesTimeout[hero];
    }

    private void Awake()
    {
        gate = this;
        // Button visibility is applied at wake so it matches the static cooldowns.
        fSetHeroActive();
    }    

    public void fKnight()
    {
        if (State.anyWindowsActive)
            return;

        if (CardStorage.gate.s_ObjectEnable)
            return;

        if (CardStorage.gate.dublAnimationEnable)
            return;

        CardStorage.fSave();

        fEnableSword();

        TrophiesController.fAddKnight();

        // With the upgrade, the first use spends knightActive and skips the cooldown. The next use
        // hides the button and starts the 20-step cooldown. Without the upgrade, every use starts
        // it.
        if (Game.boughtShopItem[0] && knightActive > 0)
        {
            knightActive -= 1;
        }
        else
        {
            heroes[0].SetActive(false);
            fStartHeroTimeout(0);
        }

        AudioManager.fPlaySound(AudioKey.sound34);
    }
    public void fGoblin()
    {
        if (State.anyWindowsActive)
            return;

        if (CardStorage.gate.s_ObjectEnable)
            return;

        if (CardStorage.gate.dublAnimationEnable)
            return;

        CardStorage.fSave();

        if(Game.boughtShopItem[1])
        {
            // An upgraded goblin turns on up to 5 cards, or 2 without the upgrade. The limit is
            // then capped at the number of deactivated cards Bonuses reports.
            amount = 5;
        }
        else
        {
            amount = 2;
        }
        fEnableStaff();
        // The list and amount are kept in fields because fGreenCard reads them later, when the
        // staff animation invokes it.
        deactiveCards = Bonuses.gate.fGetDeactive();
        if(amount > deactiveCards.Count)
        {
            amount = deactiveCards.Count;
        }

        TrophiesController.fAddGoblin();
        heroes[1].SetActive(false);
        fStartHeroTimeout(1);

        AudioManager.fPlaySound(AudioKey.sound35);
    }
    public void fGolem()
    {
        if (State.anyWindowsActive)
            return;

        if (CardStorage.gate.s_ObjectEnable)
            return;

        if (CardStorage.gate.dublAnimationEnable)
            return;

        CardStorage.fSave();

        StartCoroutine(fCreateRocks());

        TrophiesController.fAddGolem();

        if (Game.boughtShopItem[2] && golemActive > 0)
        {
            golemActive -= 1;
        }
        else
        {
            heroes[2].SetActive(false);
            fStartHeroTimeout(2);
        }
    }
    public void fDragoon()
    {
        if (State.anyWindowsActive)
            return;

        if (CardStorage.gate.s_ObjectEnable)
            return;

        if (CardStorage.gate.dublAnimationEnable)
            return;

        // A dragon attack already in progress blocks another one.
        if (isActiveDragon)
            return;

        CardStorage.fSave();

        // Only the charges are set here; the cooldown starts in fDisableFire, and only while
        // isActiveDragon is true.
        if (Game.boughtShopItem[3])
        {
            dragonActive = 2;
        }
        else
        {
            dragonActive = 1;
        }
        dragonFireTail.SetActive(true);
    }
    public void fMage()
    {
        if (State.anyWindowsActive)
            return;

        if (CardStorage.gate.s_ObjectEnable)
            return;

        if (CardStorage.gate.dublAnimationEnable)
            return;

        CardStorage.fSave();

        // Field indices are visited in the order returned by Array.GetRandomNumbersArray for the
        // range 0 to the field count.
        int[] randoms = Array.GetRandomNumbersArray(0, CardStorage.cardsOnFieldList.Count);

        int amount = 0;
        if (Game.boughtShopItem[4])
        {
            amount = 3;
        }
        else
        {
            amount = 2;
        }

        // i counts cards lit and counter counts indices tried, so locked cards and other types
        // don't use up the amount. With amount 2, a locked card, an N and a B in turn light the N
        // and the B.
        for (int i = 0, counter = 0; i < amount && counter < randoms.Length; counter++)
        {
            if (!CardStorage.cardsOnFieldList[randoms[counter]].unlocked)
                continue;

            if (CardStorage.cardsOnFieldList[randoms[counter]].type == CardType.N || 
                CardStorage.cardsOnFieldList[randoms[counter]].type == CardType.D ||
                CardStorage.cardsOnFieldList[randoms[counter]].type == CardType.B)
            {
                CardStorage.cardsOnFieldList[randoms[counter]].CARD_ANIMATION.fLightCard();
                i++;
            }
        }

        TrophiesController.fAddMage();
        heroes[4].SetActive(false);
        fStartHeroTimeout(4);

        AudioManager.fPlaySound(AudioKey.sound38);
    }

    public void fGreenCard()
    {
        Bonuses.gate.fTurnOn(deactiveCards, amount);
    }
    public void fRedCard()
    {

    }

    #region Knight

    public void fEnableSword()
    {
        knightSword.SetActive(true);
        Invoke("fDisableSword", swordAnimationTime);
    }
    public void fDisableSword()
    {
        // After the sword animation, the last collected card and currentValue both take one
        // neighbour of an unlocked field card's value. Whenever such a card exists, it then
        // matches under fValueCorrect.
        int res = LevelCash.fGetNeededValue();
        LevelCash.lastCollectedCard.CD.value = res;
        LevelCash.currentValue = res;
        knightSword.SetActive(false);
    }

    #endregion

    #region Goblin

    public void fEnableStaff()
    {
        goblinStaff.SetActive(true);
        Invoke("fDisableStaff", staffAnimationTime);
        // fGreenCard is invoked one second before the staff is hidden.
        Invoke("fGreenCard", staffAnimationTime - 1f);
    }
    public void fDisableStaff()
    {
        goblinStaff.SetActive(false);
    }

    #endregion

    #region Dragon

    public void fDisableFire()
    {
        dragonFire.SetActive(false);
        dragonFireTail.SetActive(false);
        // The cooldown starts only if the dragon was marked active; otherwise the fire is simply
        // hidden.
        if(isActiveDragon)
        {
            heroes[3].SetActive(false);
            fStartHeroTimeout(3);
            isActiveDragon = false;
        }
    }

    /// <summary>
    /// Clears the dragon's charges and stops its fire through the instance held in gate.
    /// </summary>
    public static void fDropHero()
    {
        dragonActive = 0;
        gate.fDisableFire();
    }

    #endregion

    #region Golem

    IEnumerator fCreateRocks()
    {
        List<CardData> rockTargets = new List<CardData>();
        for (int i = 0; i < CardStorage.cardsOnFieldList.Count; i++)
        {
            // Rock targets are active field cards that aren't wild.
            if (!CardStorage.cardsOnFieldList[i].active || CardStorage.cardsOnFieldList[i].type == CardType.W)
                continue;

            rockTargets.Add(CardStorage.cardsOnFieldList[i]);
        }

        int[] randoms = Array.GetRandomNumbersArray(0, rockTargets.Count);
        // One rock is spawned per entry of randoms, 0.035 s apart; for example, 10 rocks take 0.35
        // s.
        for (int i = 0; i < randoms.Length; i++)
        {
            GameObject GO = Instantiate(rockPrefab);
            GO.transform.SetParent(rockParent.transform);
            GO.GetComponent<Rock>().CD = rockTargets[randoms[i]];
            yield return new WaitForSeconds(0.035f);
        }
    }

    #endregion
}
