/*
 * Holds inspector-assigned sprite tables that CardData indexes by suit, value, effect, bonus type
 * and chosen back to dress each card.
 */
using UnityEngine;

public class CardConst : MonoBehaviour
{
    [System.Serializable]
    public struct CardSuit
    {
        public Sprite[] faces;
    }
    public CardSuit[] suits;
    public CardSuit[] wild;

    [System.Serializable]
    public struct CardsSprites
    {
        public string name;
        public Sprite[] sprites;
    }
    public CardsSprites[] Effects;

    public Sprite[] face;
    public Sprite[] bonusSprites;
    public Sprite[] backs;
}
