/*
 * Click handling for C-type cards. At Start the component removes itself unless the card is type
 * C, and otherwise registers the card with CardStorage. A click collects the card with a bonus
 * once every early check passes.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Card/Card_C")]
public class Card_C : MonoBehaviour {
  public CardData CD;
  //----------------------------------------------------------------------------
  void Start () {
    if (CD.type != CardType.C) {
      Destroy(this);
      return;
    }

    CardStorage.fAddTypeC(CD);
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

    if (CardStorage.typeS.Count > 0) //если на уровне имеется скрипт на активацию карты
    {
      return;
    }

    // Saving and the hero decrement come after all early returns, so a refused click changes no
    // game state.
    CardStorage.fSave();
    Heroes.gate.fHeroDecrement();

    CD.CARD_COLLECTOR.fCollectCard();
    CD.CARD_COLLECTOR.fAddBonus();
    CD.CARD_COLLECTOR.fCollect();
  }
  //----------------------------------------------------------------------------
  void fFinishLevel() {
    // Level-end path: forces the card active and collects it with no save, no hero decrement and
    // no bonus.
    CD.active = true;
    CD.CARD_COLLECTOR.fCollectCard();
    CD.CARD_COLLECTOR.fCollect();
  }
}
