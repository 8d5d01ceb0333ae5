/*
 * Spawns card objects from a prefab under a shared parent and registers them with CardStorage:
 * field cards built from XML level nodes, plain copies of field cards, deck cards, and wild cards
 * placed in slots. Every builder starts with fCreate and then fills in position, rotation, type,
 * value and layer itself. XML coordinates are remapped so that XML z becomes y and a negated XML y
 * becomes z. Cards loaded from XML start at the last deck card's x and y, so a deck card must
 * exist before them. All builders except the copy log a create entry.
 */
using UnityEngine;
using System;
using System.Xml;

public class CardCreator : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts reach the creator through CardCreator.gate; the last instance
    /// to wake replaces any earlier one.
    /// </summary>
    public static CardCreator gate;
    public GameObject cardPrefab, cardParent;
    public CardConst CC;
    int counter;

    private void Awake()
    {
        gate = this;
    }

    /// <summary>
    /// Shared first step of each builder: instantiates and parents the prefab, then gives its
    /// CardData the common CardConst and an enabled collider, leaving every other field to the
    /// caller.
    /// </summary>
    CardData fCreate()
    {
        GameObject GO = Instantiate(cardPrefab);
        GO.transform.SetParent(cardParent.transform);
        CardData cardScript = GO.GetComponent<CardData>();
        cardScript.CC = CC;
        cardScript.colliderEnabled = true;
        return cardScript;
    }

    public void fCreateFromXml(XmlNode nod, bool normal)
    {
        CardData c = fCreate();

        XmlElement childNode = nod["position"];
        // Axes are swapped: x stays, XML z goes into y, and XML y is negated into z, so x=2, y=3,
        // z=1 gives (2, 1, -3). An absent attribute comes back as an empty string, which
        // Convert.ToSingle rejects with an exception.
        c.finishPosition = new Vector3(Convert.ToSingle(childNode.GetAttribute("x")), Convert.ToSingle(childNode.GetAttribute("z")), Convert.ToSingle(childNode.GetAttribute("y")) * -1);
        childNode = nod["rotation"];
        c.rotation = new Vector3();
        c.finishRotation = new Vector3(Convert.ToSingle(childNode.GetAttribute("x")), Convert.ToSingle(childNode.GetAttribute("z")), Convert.ToSingle(childNode.GetAttribute("y")) * -1);
        XmlElement el = (XmlElement)nod;
        // With normal set, the XML type attribute is ignored and the card is always plain.
        c.type = CardType.fCreateCardType(normal ? "N" : el.GetAttribute("type"));
        // A wild card becomes plain once the wild for the current level has been collected;
        // currentLevel is used 1-based here, so level 1 reads index 0.
        if(c.type == CardType.W && Game.wildCardGot[Game.currentLevel-1])
                c.type = CardType.N;
        c.active = Convert.ToBoolean(el.GetAttribute("active"));
        // The type chosen above decides the pool, so a wild that was downgraded to plain gets an
        // ordinary value.
        c.value = (c.type == CardType.W) ? Randomizer.fGetRandomWildValue() : Randomizer.fGetRandomCardValue();
        c.layer = Convert.ToInt32(el.GetAttribute("layer"));
        // maxLayer keeps the highest layer seen among the loaded cards.
        if (LevelLoader.maxLayer < c.layer)
            LevelLoader.maxLayer = c.layer;

        CardStorage.fAddCardOnField(c);
        // Start depth is -150 + layer*15, so layer 2 gives -120 and higher layers get a larger z.
        // The list index throws if cardsInDeckList is empty.
        c.position = new Vector3(CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].position.x, CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].position.y, -150 + c.layer * 15);
        fLoggedCreating(c);
    }

    /// <summary>
    /// Makes a plain card with the original's position, value, number sprite, suit and layer, and
    /// links it under the same lower cards. It is added to the field but not logged.
    /// </summary>
    public void fCreateDublicat(CardData CD)
    {
        CardData c = fCreate();

        c.position = CD.position;
        c.rotation = CD.rotation;

        c.finishPosition = new Vector3(CD.finishPosition.x, CD.finishPosition.y, CD.finishPosition.z);
        c.finishRotation = new Vector3(CD.finishRotation.x, CD.finishRotation.y, CD.finishRotation.z);

        c.type = CardType.fCreateCardType("N");
        c.active = CD.active;
        c.value = CD.value;

        c.num.sprite = CD.num.sprite;
        c.layer = CD.layer;

        // Resets the sprite holder's local rotation, so any tilt on the original's sprites is not
        // carried over.
        c.spritesTransform.localRotation = Quaternion.Euler(0, 0, 0);

        c.cashIndex = -1;

        c.suit = CD.suit;

        // Each lower card also lists the copy above it, so the link holds in both directions and
        // the copy is blocked by the same cards as the original.
        foreach (CardData cardBelow in CD.cardsDown)
        {
            cardBelow.cardsUp.Add(c);
            c.cardsDown.Add(cardBelow);
        }

        CardStorage.fAddCardOnField(c);
    }

    /// <summary>
    /// Like the other overload, but it copies its value, suit and sprite from CD, and the value
    /// parameter is ignored. The extra 0.1 in z puts it a little off the original card's depth.
    /// </summary>
    public void fCreateFromXml(XmlNode nod, bool normal, CardData CD, int value)
    {
        CardData c = fCreate();

        XmlElement childNode = nod["position"];
        c.finishPosition = new Vector3(Convert.ToSingle(childNode.GetAttribute("x")), Convert.ToSingle(childNode.GetAttribute("z")), Convert.ToSingle(childNode.GetAttribute("y")) * -1 + 0.1f);
        childNode = nod["rotation"];
        c.rotation = new Vector3();
        c.finishRotation = new Vector3(Convert.ToSingle(childNode.GetAttribute("x")), Convert.ToSingle(childNode.GetAttribute("z")), Convert.ToSingle(childNode.GetAttribute("y")) * -1);
        XmlElement el = (XmlElement)nod;
        // Unlike the first overload, a wild type here is not downgraded when the level's wild has
        // already been collected.
        c.type = CardType.fCreateCardType(normal ? "N" : el.GetAttribute("type"));

        c.active = Convert.ToBoolean(el.GetAttribute("active"));
        c.suit = CD.suit;
        c.value = CD.value;
        c.num.sprite = CD.num.sprite;
        c.layer = Convert.ToInt32(el.GetAttribute("layer"));
        if (LevelLoader.maxLayer < c.layer)
            LevelLoader.maxLayer = c.layer;

        CardStorage.fAddCardOnField(c);
        c.position = new Vector3(CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].position.x, CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].position.y, -150 + c.layer * 15);
        fLoggedCreating(c);
    }

    /// <summary>
    /// Builds a deck card with cashIndex 1 and appends it to cardsInDeckList, whose last entry sets
    /// the start x and y of cards loaded from XML.
    /// </summary>
    public void fCreateDeck(Vector3 position, bool active)
    {
        CardData c = fCreate();

        c.position = position;
        c.rotation = Vector3.zero;

        c.type = CardType.Deck;
        c.active = active;
        c.value = Randomizer.fGetRandomCardValue();

        c.cashIndex = 1;
        c.cash = c.cashed;

        CardStorage.cardsInDeckList.Add(c);
        fLoggedCreating(c);
    }

    /// <summary>
    /// Same as the other deck builder, but the cashIndex comes from the caller instead of being 1.
    /// </summary>
    public void fCreateDeck(Vector3 position, bool active, int index)
    {
        CardData c = fCreate();

        c.position = position;
        c.rotation = Vector3.zero;

        c.type = CardType.Deck;
        c.active = active;
        c.value = Randomizer.fGetRandomCardValue();

        c.cashIndex = index;
        c.cash = c.cashed;

        CardStorage.cardsInDeckList.Add(c);
        fLoggedCreating(c);
    }

    public void fCreateWild(int value, int slot)
    {
        // A zero value creates nothing.
        if (value == 0)
            return;

        CardData c = fCreate();

        // Each later slot shifts by 0.4 in x and 0.5 in z. Slot 2, for example, sits 0.8 and
        // 1.0 away from wildPosition.
        c.position = new Vector3(Const.wildPosition.x + 0.4f * slot, Const.wildPosition.y, Const.wildPosition.z + 0.5f * slot);
        c.rotation = new Vector3(0, 0, 0);

        c.type = CardType.W;
        c.active = true;
        c.value = value;

        // Only the joker value sets isJoker, while every wild built here is flagged wilded.
        if (value == Const.jokerValue)
            c.GetComponent<Card_W>().isJoker = true;

        c.GetComponent<Card_W>().wilded = true;

        // Wild cards go to cardsWildList, not to the field list.
        CardStorage.cardsWildList.Add(c);
        fLoggedCreating(c);
    }

    void fLoggedCreating(CardData CD)
    {
        Logger.fAddLog(Logs.create, CD);
    }

}
