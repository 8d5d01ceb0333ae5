/*
 * Holds the level's static play state: the current card value, the wild slots, and the last
 * collected card. Values run 1 to 13 and wrap around, so a card matches, and a generated value is
 * placed, one step above or below a target. fGetNeededValue picks an unlocked field card at random
 * and returns a neighbour of its value.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelCash
{
    /// <summary>
    /// chanceGetNeededCard is out of 1000, so the default of 1000 always yields the needed value
    /// because Random.Range(0, 1000) tops out at 999.
    /// </summary>
    public static int currentValue = 0, chanceGetNeededCard = 1000, wildSlot;
    public static int[] wildValues = new int[4];
    public static Card_GoAway lastCollectedCard;
    public static bool fValueCorrect(int value)
    {
        // A card matches when its value is one above or one below currentValue, with 1 and 13
        // wrapping around to each other; on a joker every card matches.
        if (currentValue == Const.jokerValue || value == fGetModifyValue(currentValue, -1) || value == fGetModifyValue(currentValue, 1))
            return true;
        return false;
    }

    public static int fGetNeededCard(int value)
    {
        // A zero current value or a zero given value falls back to a random ordinary value.
        if (currentValue == 0 || value == 0)
            return Randomizer.fGetRandomCardValue();

        return (Random.Range(0, 1000) < chanceGetNeededCard) ? fGetNeededValue() : value;
    }
    public static int fGetNeededCard()
    {
        return fGetNeededValue();
    }
    public static int fGetNeededValue()
    {
        List<int> targetValues = new List<int>();
        for (int i = 0; i < CardStorage.cardsOnFieldList.Count; i++)
        {
            if (!CardStorage.cardsOnFieldList[i].unlocked)
                continue;

            // Cards of type C and W are never targets.
            if (CardStorage.cardsOnFieldList[i].type != CardType.C && CardStorage.cardsOnFieldList[i].type != CardType.W)
                targetValues.Add(CardStorage.cardsOnFieldList[i].value);
        }

        if (targetValues.Count > 0)
            return fGetModifyValue(targetValues[Random.Range(0, targetValues.Count)], (Random.Range(0, 1000) < 500) ? 1 : -1);
        return Randomizer.fGetRandomCardValue();
    }

    public static void fAddWild()
    {
        if (!fCanAddWild())
            return;

        // Places a joker in the first empty slot, where 0 means empty, and records that slot index
        // in wildSlot.
        for (int i = 0; i < wildValues.Length; i++)
        {
            if (wildValues[i] == 0)
            {
                wildValues[i] = Const.jokerValue;
                wildSlot = i;
                break;
            }
        }
    }
    public static bool fCanAddWild()
    {
        for (int i = 0; i < wildValues.Length; i++)
        {
            if (wildValues[i] == 0)
            {
                return true;
            }
        }
        return false;
    }

    public static int fGetModifyValue(int current, int mod)
    {
        mod = current + mod;
        // Wraps at the ends, so 1 - 1 gives 13 and 13 + 1 gives 1; other sums pass through
        // unchanged, so only steps of ±1 stay in range.
        return (mod == 0) ? 13 : (mod == 14) ? 1 : mod;
    }
}
