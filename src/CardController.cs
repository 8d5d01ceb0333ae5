using System;
using TMPro;
using UnityEngine;

public class CardController : MonoBehaviour
{
    public TextMeshProUGUI cardsInDeckList;
    private void Update()
    {
        fSetCardsInDeckList(CardStorage.cardsInDeckList.Count);
    }
    public void fSetCardsInDeckList(int value)
    {
        cardsInDeckList.text = Convert.ToString(value);
    }

    /// <summary>
    /// Lays out wild cards from wildPosition with a step of 0.4 in x and -0.5 in z, and writes
    /// their values in order, with unused slots zeroed.
    /// </summary>
    public static void fRelocationWildCard()
    {
        int i = 0; 
        // The zeroing assumes the wild list is no longer than wildValues.
        for (int j = CardStorage.cardsWildList.Count; j < LevelCash.wildValues.Length; j++)
        {
            LevelCash.wildValues[j] = 0;
        }
        foreach (CardData card in CardStorage.cardsWildList)
        {
            card.position = new Vector3(Const.wildPosition.x + 0.4f * i, Const.wildPosition.y, Const.wildPosition.z - 0.5f * i);
            LevelCash.wildValues[i] = card.value;
            i++;
        }
    }

    // переопредиленный метод перемещения для карт из колоды в боковой сток
    public static void fRelocationWildCard(CardData cd)
    {
        int i = 0;
        // A skipped card in the list takes no slot, so the zeroing starts one slot earlier.
        for (int j = CardStorage.cardsWildList.Count - (CardStorage.cardsWildList.Contains(cd) ? 1 : 0); j < LevelCash.wildValues.Length; j++)
        {
            LevelCash.wildValues[j] = 0;
        }
        foreach (CardData card in CardStorage.cardsWildList)
        {
            if (card == cd)
            {
                // The skipped card takes no slot, so the cards after it move up.
                continue;
            }
            card.position = new Vector3(Const.wildPosition.x + 0.4f * i, Const.wildPosition.y, Const.wildPosition.z - 0.5f * i);
            LevelCash.wildValues[i] = card.value;
            i++;
        }
    }
}
