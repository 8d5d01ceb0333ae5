/*
 * Click handling shared by N, B and D cards; the component removes itself from cards of any other
 * type. After the common checks, a save and a hero decrement, a D card plays a world-specific
 * sound and drops a duplicate. B and N cards are collected with a bonus, and a B card also spawns
 * coins.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Card/Card_N")]
public class Card_N : MonoBehaviour {
  public CardData CD;
  //----------------------------------------------------------------------------
  void Start () {
    if (CD.type == CardType.N || CD.type == CardType.B || CD.type == CardType.D) {
    }
    else {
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

    if (CD.type == CardType.D) {
      // The sound is chosen by world index 0 to 4; any other index plays no sound.
      switch (GameSystems.fConvertPackToWorld(Game.packSelect)) {
        case 0:
          AudioManager.fPlaySound(AudioKey.sound18);
          break;
        case 1:
          AudioManager.fPlaySound(AudioKey.sound17);
          break;
        case 2:
          AudioManager.fPlaySound(AudioKey.sound25);
          break;
        case 3:
          AudioManager.fPlaySound(AudioKey.sound27);
          break;
        case 4:
          AudioManager.fPlaySound(AudioKey.sound30);
          break;
      }

      // D cards are not collected here; they stay and produce a duplicate.
      CD.CARD_ANIMATION.fDropDubl();
      CardCreator.gate.fCreateDublicat(CD);
    }
    else {
      if (CD.type == CardType.B) {
        // B cards spawn coins at the card's position, with the argument 25, before the normal
        // collection.
        CointCreator.gate.fCreate(CD.position, 25);
      }
      CD.CARD_COLLECTOR.fCollectCard();
      CD.CARD_COLLECTOR.fAddBonus();
      CD.CARD_COLLECTOR.fCollect();
    }
  }
  //----------------------------------------------------------------------------
  void fFinishLevel () {
    CD.active = true;
    CD.CARD_COLLECTOR.fCollectCard();
    CD.CARD_COLLECTOR.fCollect();
  }
  //----------------------------------------------------------------------------
}
