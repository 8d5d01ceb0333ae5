/*
 * S-type card handling. At Start the object is registered in CardStorage's S list. While the card
 * is locked, a click collects it like a normal card. When it is unlocked, the first click instead
 * converts it to type N and removes its S object. At level end the card is collected and removed
 * from the S list.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Card/Card_S")]
public class Card_S : MonoBehaviour {
  public CardData CD;
  //----------------------------------------------------------------------------
  void Start () {
    if (CD.type != CardType.S) {
      Destroy(this);
      return;
    }

    CardStorage.fAddTypeS(gameObject);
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

    // While any dragon is active, S cards ignore clicks.
    if (Heroes.dragonActive > 0 && CD.type == CardType.S) {
      return;
    }

    // The first click on an unlocked S card only converts it and returns. The type is no longer S
    // after that, so later clicks skip this branch and the dragon check and go on to collection.
    if (CD.unlocked == true && CD.type == CardType.S) {
      CardStorage.fRemoveTypeS(gameObject, CD.s_Object.GetComponent<S_ObjectCard>().image.sprite);
      CD.effectFront.sprite = null;
      CD.effectBack.sprite = null;
      CD.type = CardType.N;

      Cursor.visible = false;

      Destroy(CD.s_Object);
      return;
    }

    if (!CD.CARD_COLLECTOR.fContinueAfterMouseDown()) {
      return;
    }

    CardStorage.fSave();
    Heroes.gate.fHeroDecrement();

    CD.CARD_COLLECTOR.fCollectCard();
    CD.CARD_COLLECTOR.fAddBonus();
    CD.CARD_COLLECTOR.fCollect();
  }
  //----------------------------------------------------------------------------
  void fFinishLevel () {
    CD.active = true;
    CD.CARD_COLLECTOR.fCollectCard();
    CD.CARD_COLLECTOR.fCollect();

    // Passing null instead of the S object's sprite.
    CardStorage.fRemoveTypeS(gameObject, null);
  }
  //----------------------------------------------------------------------------
}
