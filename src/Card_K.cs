/*
 * K-type card. A click burns the card together with the top collected card. LevelCash.currentValue
 * then moves to the collected card below them, or a deck card is drawn after a delay. The card is
 * taken off the field and out of the cardsUp of the cards beneath it, and both burned cards are
 * moved to cardsGoAwayList.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Card/Card_K")]
public class Card_K : MonoBehaviour {
  public CardData CD;
  //-------------------------------------------------------------------------
  void Start () {
    if (CD.type != CardType.K) {
      Destroy(this);
    }
  }
  //----------------------------------------------------------------------------
  void OnMouseDown () {
    if (State.anyWindowsActive) {
      return;
    }

    if (!LevelLoader.loaded) {
      return;
    }

    if (LevelLoader.finish) {
      return;
    }

    if (!CD.CARD_COLLECTOR.fContinueAfterMouseDown()) {
      return;
    }

    CardStorage.fSave();
    Heroes.gate.fHeroDecrement();

    // The sound plays before collection; the bonus is added only after fCollectCard has changed
    // the lists.
    AudioManager.fPlaySound(AudioKey.sound26);

    fCollectCard();
    CD.CARD_COLLECTOR.fAddBonus();
  }
  //----------------------------------------------------------------------------
  void fCollectCard () {
    CD.colliderEnabled = false;
    // The colliders are off first, so the downward rays report only the cards beneath, which each
    // receive fSetActive.
    Raycaster.fRaycastDown(CD);

    CardCreator.gate.fCreateDublicat(CD);

    CD.CARD_ANIMATION.fBurnCard();
    // The top collected card is read before any list changes, so it is the card burned together
    // with this one.
    CardStorage.cardsCollectedList[CardStorage.cardsCollectedList.Count - 1].CARD_ANIMATION.fBurnCard();

    // With a card left under the burned one it becomes the current value; otherwise a deck card, if
    // one is left, is drawn after 1 second.
    if (CardStorage.cardsCollectedList.Count - 2 >= 0) {
      // With 3 collected cards, index 1 supplies the new current value.
      LevelCash.currentValue = CardStorage.cardsCollectedList[CardStorage.cardsCollectedList.Count - 2].value;
    }
    else {
      // Invoke finds the method by its name string, so renaming fColceckDesk silently breaks the
      // delayed draw.
      Invoke("fColceckDesk", 1);
    }

    // Cards that lay under this one drop it from cardsUp; W cards among them try again to take a
    // wild slot.
    foreach (var item in CD.cardsDown) {
      item.cardsUp.Remove(CD);
      if (item.type == CardType.W) {
        item.gameObject.GetComponent<Card_W>().fSetActive();
      }
      item.fRaycast();
    }

    CardStorage.fDeselectCards();
    CardStorage.fRemoveCardOnField(CD);

    // The partner card leaves the collected list through LevelCash.lastCollectedCard, not by
    // index.
    CardStorage.cardsCollectedList.Remove(LevelCash.lastCollectedCard.CD);

    CardStorage.cardsGoAwayList.Add(CD);
    CardStorage.cardsGoAwayList.Add(LevelCash.lastCollectedCard.CD);
  }
  //----------------------------------------------------------------------------
  void fColceckDesk () {
    // With the deck already empty when the delayed call runs, nothing is drawn.
    if (CardStorage.cardsInDeckList.Count == 0) {
      return;
    }
    CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].GetComponent<Card_Deck>().fCollectCard();
  }
  //----------------------------------------------------------------------------
  void fFinishLevel () {
    CD.active = true;
    fCollectCard();
  }
  //----------------------------------------------------------------------------
}
