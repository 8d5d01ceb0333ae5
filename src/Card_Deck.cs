/*
 * Deck card behaviour. A click draws the top deck card, the last element of cardsInDeckList, and
 * flies it onto the collected stack; a deck card that is already active at Start is drawn once on
 * its own. Drawing replaces the card's value with one from LevelCash, turns off its collider,
 * starts Card_GoAway's deck move and removes the card from cardsInDeckList. A separate path
 * collects deck cards after the level finishes.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Card/Card_Deck")]
public class Card_Deck : MonoBehaviour {
  public CardData CD;
  //----------------------------------------------------------------------------
  void Start () {
    if (CD.type != CardType.Deck) {
      Destroy(this);
      return;
    }

    if (CD.active) //если карта активна
    {
      fFistCollectCard();
    }
  }
  //----------------------------------------------------------------------------
  void OnMouseDown () {
    if (State.anyWindowsActive) {
      return;
    }

    if (CardStorage.gate.dublAnimationEnable) {
      return;
    }

    if (CardStorage.gate.s_ObjectEnable) {
      return;
    }

    if (!LevelLoader.loaded) {
      return;
    }

    if (LevelLoader.finish) {
      return;
    }

    CardStorage.fSave();
    Heroes.fDropHero();

    // With an empty deck the click still saves and drops the hero, but nothing is drawn.
    if (CardStorage.cardsInDeckList.Count != 0) {
      CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].CARD_COLLECTOR.fAddBonus();
      CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].gameObject.GetComponent<Card_Deck>().fCollectCard();
    }
  }
  //----------------------------------------------------------------------------
  public void fFistCollectCard () //первый запуск, когда подбираем вторую карту из колоды
  {
    // The stored value is replaced before the face is shown, so which card appears is decided when
    // it is drawn.
    CD.value = LevelCash.fGetNeededCard(CD.value);

    CD.active = true;
    CD.ResetSprites();

    CD.colliderEnabled = false;

    CD.CARD_GOAWAY.fCollectedCardDeck();
    CD.CARD_COLLECTOR.fCollect(false);

    CardStorage.cardsInDeckList.Remove(CD);
  }
  //----------------------------------------------------------------------------
  public void fCollectCardAfterFinish () {
    // Unlike fCollectCard, this keeps the current value, leaves cardsInDeckList untouched and does
    // not set canCancel.
    CD.active = true;
    CD.ResetSprites();

    CD.colliderEnabled = false;

    CD.CARD_GOAWAY.fCollectedCardDeck();
    CD.CARD_COLLECTOR.fCollect();

    AudioManager.fPlaySound(AudioKey.sound10);
  }
  //----------------------------------------------------------------------------
  public void fCollectCard () {
    CardStorage.canCancel = true;

    CD.value = LevelCash.fGetNeededCard(CD.value);
    Heroes.fDropHero();

    CD.active = true;
    CD.ResetSprites();

    CD.colliderEnabled = false;

    // The stack depth comes from cardsCollectedList.Count at this moment, before fCollect runs.
    CD.CARD_GOAWAY.fCollectedCardDeck();
    CD.CARD_COLLECTOR.fCollect();

    CardStorage.cardsInDeckList.Remove(CD);

    // The card hint runs only when shop item 5 is owned and an item is active.
    if (Game.boughtShopItem[5] && Game.activeItem) {
      CardStorage.fLightCard();
    }

    AudioManager.fPlaySound(AudioKey.sound10);
  }
  //----------------------------------------------------------------------------
}
