/*
 * Handles a click on a card and the bookkeeping when it is collected. fContinueAfterMouseDown
 * decides whether a click goes on to collection, and handles two cases itself: an S object ready
 * for a C card, and the dragon power, which saves for undo, burns the card and uses up a charge.
 * The collect methods unlink the card from the cards below, start its go-away motion and take it
 * off the field. fCollect then adds combo and money, makes the card's value LevelCash.currentValue
 * and appends it to the collected list, while a Deck card ends the combo instead.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/Card/Card_Collector")]
public class Card_Collector : MonoBehaviour
{
    public CardData CD;
    /// <summary>
    /// Returns true only when the click should go on to normal collection. The checks run in order,
    /// and the C-card and dragon branches do their work and then return false.
    /// </summary>
    public bool fContinueAfterMouseDown()
    {
        if (State.anyWindowsActive)
            return false;
        if (LevelLoader.finish)
            return false;
        if (CardStorage.gate.dublAnimationEnable)
            return false;
        if (CardStorage.cleanC && CD.type == CardType.C)
        {
            // With an S object ready, clicking a C card moves the S object onto it and starts the
            // delayed C activation.
            CardStorage.gate.s_Object.transform.position = new Vector3(CD.position.x, CD.position.y, 0);
            CardStorage.cleanC = false;

            CardStorage.fEnableTypeC();
            CardStorage.fDeselectCards();
            return false;
        }
        if (CardStorage.gate.s_ObjectEnable)
            return false;
        if (Heroes.dragonActive > 0)
        {
            // The dragon takes any unlocked non-C card whatever its value. The state is saved
            // first so the move can be undone, and D and K cards are passed to
            // CardCreator.fCreateDublicat.
            if (!CD.unlocked || CD.type == CardType.C)
                return false;
            else
            {
                CardStorage.fSave();
                if(CD.type == CardType.D || CD.type == CardType.K)
                    CardCreator.gate.fCreateDublicat(CD);
                AudioManager.fPlaySound(AudioKey.sound37);
                CD.CARD_ANIMATION.fRedBorder();
                TrophiesController.fAddDragon();
                Heroes.dragonActive--;
                // When the last charge is used, hero 3 is hidden, its timeout starts and the hero
                // is dropped. Otherwise the dragon stays marked active.
                if (Heroes.dragonActive <= 0)
                {
                    Heroes.gate.heroes[3].SetActive(false);
                    Heroes.gate.fStartHeroTimeout(3);
                    Heroes.fDropHero();
                }
                else
                    Heroes.gate.isActiveDragon = true;
                CardStorage.fDeselectCards();
                return false;
            }
        }
        else
        {
            if (!CD.unlocked)
            {
                return false;
            }
            if (CD.CARD_ANIMATION.upend)
            {
                return false;
            }
            // With a joker as the current value, any unlocked card that is not flipping is
            // accepted, skipping the value and window checks.
            if (LevelCash.currentValue == Const.jokerValue)
                return true;
            if (!LevelCash.fValueCorrect(CD.value))
            {
                // A wrong value makes the card wiggle and plays the error sound.
                CD.CARD_ANIMATION.fWiggle();
                AudioManager.fPlaySound(AudioKey.sound45);
                return false;
            }
            if (LevelMenu.gate.fAnyWindowActive())
            {
                return false;
            }
        }
        return true;
    }
    public void fCollectCard()
    {
        // Cards beneath drop this card from cardsUp and may activate. The card then goes away as
        // wild or normal and leaves the field list.
        CD.colliderEnabled = false;
        foreach (CardData card in CD.cardsDown)
        {
            card.cardsUp.Remove(CD);
            card.fRaycast();
        }

        if (CD.type == CardType.W)
            CD.CARD_GOAWAY.fCollectedWild();
        else
            CD.CARD_GOAWAY.fCollectedCard();
        CardStorage.fRemoveCardOnField(CD);
    }
    /// <summary>
    /// Uses Raycaster to unlink and re-check cards instead of cardsDown, and always takes the
    /// normal go-away path.
    /// </summary>
    public void CollectCard()
    {
        CD.colliderEnabled = false;
        Raycaster.fRaycastDown(CD);
        Raycaster.fRaycastCards(CD);

        CD.CARD_GOAWAY.fCollectedCard();
        CardStorage.fRemoveCardOnField(CD);
    }
    /// <summary>
    /// Sends the card to the go-away list instead of the collected list, so LevelCash and the combo
    /// are left unchanged.
    /// </summary>
    public void fCollectAway()
    {
        CD.colliderEnabled = false;
        Raycaster.fRaycastDown(CD);

        CD.CARD_GOAWAY.fGTFO();
        CardStorage.fRemoveCardOnField(CD);
        CardStorage.cardsGoAwayList.Add(CD);
    }
    public void fAddBonus()
    {
        Bonuses.gate.fBonusIncrement();
        Bonuses.gate.fUseBonus(CD.bonusType, false, CD.position);
    }
    public void fCollect()
    {
        // N and B cards pay moneyNormal, and D and K cards pay moneyOther; every non-Deck card
        // adds to the combo. A Deck card ends the combo and wiggles the playable field cards, but
        // only when something has already been collected.
        if (CD.type != CardType.Deck)
        {
            Bonus.gate.fAddCombo();
            if (CD.type == CardType.N)
                Money.gate.money += Money.gate.moneyNormal;
            if (CD.type == CardType.B)
                Money.gate.money += Money.gate.moneyNormal;
            if (CD.type == CardType.D || CD.type == CardType.K)
                Money.gate.money += Money.gate.moneyOther;
        }
        else
        {
            if(CardStorage.cardsCollectedList.Count > 0)
            {
                foreach(CardData CDD in CardStorage.cardsOnFieldList)
                    if (CDD.unlocked && LevelCash.fValueCorrect(CDD.value) && CDD.type != CardType.C && CDD.type != CardType.W && CDD.type != CardType.S)
                        CDD.CARD_ANIMATION.fWiggle();
                Bonus.gate.fEndCombo();
            }
        }

        // Non-W, non-K cards become plain N. canCancel turns on, so this move can be undone.
        if (CD.type != CardType.W && CD.type != CardType.K)
            CD.type = CardType.N;

        CD.bonusType = BonusType.Null;
        CardStorage.canCancel = true;
        LevelCash.currentValue = CD.value;
        LevelCash.lastCollectedCard = CD.CARD_GOAWAY;
        CardStorage.cardsCollectedList.Add(CD);
        CardStorage.fDeselectCards();
        AudioManager.fPlaySound(AudioKey.sound9);
    }
    /// <summary>
    /// Does the same bookkeeping, with canCancel chosen by the caller. Here a Deck card always ends
    /// the combo and wiggles every unlocked matching non-W field card, and K cards also become N.
    /// </summary>
    public void fCollect(bool canCancel)
    {
        if (CD.type != CardType.Deck)
        {
            Bonus.gate.fAddCombo();
            if (CD.type == CardType.N)
                Money.gate.money += Money.gate.moneyNormal;
            if (CD.type == CardType.B)
                Money.gate.money += Money.gate.moneyNormal;
            if (CD.type == CardType.D || CD.type == CardType.K)
                Money.gate.money += Money.gate.moneyOther;
        }
        else
        {
            foreach (CardData CDD in CardStorage.cardsOnFieldList)
                if (CDD.unlocked && LevelCash.fValueCorrect(CDD.value) && CDD.type != CardType.W)
                    CDD.CARD_ANIMATION.fWiggle();
            Bonus.gate.fEndCombo();
        }

        if (CD.type != CardType.W)
            CD.type = CardType.N;

        CD.bonusType = BonusType.Null;
        CardStorage.canCancel = canCancel;
        LevelCash.currentValue = CD.value;
        LevelCash.lastCollectedCard = CD.CARD_GOAWAY;
        CardStorage.cardsCollectedList.Add(CD);
        CardStorage.fDeselectCards();
        AudioManager.fPlaySound(AudioKey.sound9);
    }
}
