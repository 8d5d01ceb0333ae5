/*
 * Grants and applies card bonuses on the field. Every bonusNeeded calls to fBonusIncrement, a
 * random unlocked N card is tagged with a rolled BonusType. That card is queued in cashedCards,
 * and its own timer clears the bonus after bonusDeactivationTime seconds. fUseBonus applies an
 * effect. turn highlights up to two face-down cards, addMoney spawns coins at a position or adds
 * moneyBonus directly, addCard spawns two deck cards, and random picks one of these three. A
 * non-progress use clears the bonus on the card in cashedCard.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bonuses : MonoBehaviour
{
    public int moneyBonus;
    public int bonusNeeded;
    public float bonusDeactivationTime;
    public LevelLoader LL;
    public CointCreator CC;

    int bonus;
    /// <summary>
    /// The card acted on by the next fDeactivateBonus; it is set by activation, by fBonusTimeout
    /// and by the positional fUseBonus.
    /// </summary>
    CardData cashedCard;
    // The cards given a bonus, oldest first; each expiry timer runs out the oldest.
    List<CardData> cashedCards = new List<CardData> { };

    public static Bonuses gate;

    private void Awake()
    {
        gate = this;
    }

    public void fBonusIncrement()
    {
        bonus++;
        // For example, with bonusNeeded 5 the fifth call activates the bonus and the counter
        // starts again from 0.
        if (bonus >= bonusNeeded)
        {
            fActivateBonus();
        }
    }

    private void fActivateBonus()
    {
        // The counter resets even when no card is eligible, so that round's progress is lost
        // without granting a bonus.
        bonus = 0;
        List<CardData> selectedCards = new List<CardData> { };
        foreach (CardData card in CardStorage.cardsOnFieldList)
        {
            if (card.unlocked && card.type == CardType.N)
            {
                selectedCards.Add(card);
            }
        }
        if (selectedCards.Count > 0)
        {
            cashedCard = selectedCards[UnityEngine.Random.Range(0, selectedCards.Count)];
            // The rolled type may be Null; the card is still queued and its timer still runs.
            cashedCard.bonusType = BonusType.fGetRandom();
            // Each bonus card gets its own expiry timer, so an earlier card's bonus still runs out.
            cashedCards.Add(cashedCard);
            this.Invoke("fBonusTimeout", this.bonusDeactivationTime);
        }
    }

    public void fUseBonus(BonusType type, bool isProgressBonys, Vector3 position)
    {
        if (type == BonusType.Null)
        {
            return;
        }
        if (type == BonusType.turn)
        {
            fTurn();
        }
        if (type == BonusType.addMoney)
        {
            // The positional overload spawns 50 coins at the card's position instead of adding
            // moneyBonus directly.
            fAddMoney(position);
        }
        if (type == BonusType.addCard)
        {
            fAddCardInDeck();
        }
        if (type == BonusType.random)
        {
            fRandom();
        }
        // Only non-progress bonuses clear a card: the used one, found by its position among the
        // bonus cards.
        if (!isProgressBonys)
        {
            // The match is by exact Vector3 equality with the card's stored position.
            cashedCard = cashedCards.Find(c => c.position == position);
            fDeactivateBonus();
        }
    }

    public void fUseBonus(BonusType type, bool isProgressBonys)
    {
        if (type == BonusType.Null)
        {
            return;
        }
        if (type == BonusType.turn)
        {
            fTurn();
        }
        if (type == BonusType.addMoney)
        {
            fAddMoney();
        }
        if (type == BonusType.addCard)
        {
            
            fAddCardInDeck();
        }
        if (type == BonusType.random)
        {      
            fRandom();
        }
        // Without a position, the card cleared is whichever one cashedCard last pointed to.
        if (!isProgressBonys)
        {
            fDeactivateBonus();
        }
    }

    private void fTurn()
    {
        int amount = 2;
        List<CardData> deactiveCards = fGetDeactive();
        // The 2 is clamped to what is available; for example, one face-down card gives one flip.
        if (amount > deactiveCards.Count)
        {
            amount = deactiveCards.Count;
        }
        fTurnOn(deactiveCards, amount);
        AudioManager.fPlaySound(AudioKey.sound35);
    }

    public List<CardData> fGetDeactive()
    {
        List<CardData> deactiveCards = new List<CardData> { };
        foreach (CardData card in CardStorage.cardsOnFieldList)
        {
            if (!card.active)
            {
                if (card.type == CardType.N || card.type == CardType.B)
                {
                    deactiveCards.Add(card);
                }
            }
        }
        return deactiveCards;
    }

    public void fTurnOn(List<CardData> deactiveCards, int amount)
    {
        // The loop walks deactiveCards in the order given by these indexes. It relies on amount
        // not exceeding the list size, which fTurn ensures by clamping.
        int[] deactiveCardsIndexes = Array.GetRandomNumbersArray(0, deactiveCards.Count);
        int turnCount = 0, i = 0;
        while (turnCount < amount)
        {
            if (deactiveCards[deactiveCardsIndexes[i]].type == CardType.N || deactiveCards[deactiveCardsIndexes[i]].type == CardType.B)
            {
                deactiveCards[deactiveCardsIndexes[i]].CARD_ANIMATION.fGreenBorder();
                turnCount += 1;
            }
            i++;
        }
    }

    private void fAddMoney(Vector3 position)
    {
        CC.fCreate(position, 50);
    }
    private void fAddMoney()
    {
        AudioManager.fPlaySound(AudioKey.sound43);
        Money.gate.money += moneyBonus;
    }

    private void fAddCardInDeck()
    {
        AudioManager.fPlaySound(AudioKey.sound14);
        // Spawning from the current count up to count + 2 adds two cards to the deck; the
        // end-combo flag is then moved to the new last card.
        LL.fSpawnCardDeck(CardStorage.cardsInDeckList.Count, CardStorage.cardsInDeckList.Count + 2, false);
        Bonus.gate.fResetEndComboButton();
    }

    

    private void fRandom()
    {
        // The roll is 0, 1 or 2; a 0 (turn) with fewer than two face-down cards is rerolled to 1
        // or 2, so add-card or money is used instead.
        int rand = UnityEngine.Random.Range(0, 3);
        if (rand == 0)
        {
            int amount = 0;
            foreach (CardData card in CardStorage.cardsOnFieldList)
            {
                if (!card.active)
                {
                    if (card.type == CardType.N || card.type == CardType.B)
                    {
                        amount += 1;
                    }
                }
            }
            if (amount < 2)
            {
                rand = UnityEngine.Random.Range(1, 3);
            }
        }
        switch (rand)
        {
            case 0:
                fTurn();
                break;
            case 1:
                fAddCardInDeck();
                break;
            default:
                fAddMoney();
                break;
        }
    }

    private void fBonusTimeout()
    {
        cashedCard = cashedCards[0];
        cashedCards.RemoveAt(0);
        // A card given a bonus again keeps it until its later timer.
        if (!cashedCards.Contains(cashedCard))
            fDeactivateBonus();
    }

    private void fDeactivateBonus()
    {
        cashedCard.bonusType = BonusType.Null;
    }
}
