/*
 * Wild (W) card behaviour. When nothing lies on top of it, the card moves into the first free slot
 * of LevelCash.wildValues and the wild row. The save records that the level's wild card was taken.
 * A later click on a card in the wild row collects it, frees its slot and has CardController
 * rearrange the remaining wild cards. Cards that were under it are told it left, and W cards among
 * them try to enter the row themselves.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Card/Card_W")]
public class Card_W : MonoBehaviour {
  public CardData CD;
  public bool wilded;
  public bool isJoker;

  bool readyToUse {
    get {
      foreach (CardData item in CardStorage.cardsWildList) {
        if (item == CD) {
          return true;
        }
      }
      return false;
    }
  }

  //----------------------------------------------------------------------------
  IEnumerator Start () {
    if (CD.type != CardType.W) //если это не карта типа W, то
    {
      Destroy(this); //уничтожить скрипт
      yield return false;
    }

    // yield return null resumes on the next frame, so the first placement attempt runs one frame
    // after Start.
    yield return null;

    fSetActive();

    CardController.fRelocationWildCard();
  }
  //----------------------------------------------------------------------------
  void Update () {
  }
  //----------------------------------------------------------------------------
  //----------------------------------------------------------------------------
  public bool fSetActive () {
    // The result tells OnMouseDown whether a click may collect. It is true when the card is
    // already in the wild row or no slot is free, and false when the level is not loaded, cards
    // lie on top, a dragon is active, or the card was just placed.
    if (!LevelLoader.loaded) {
      return false;
    }
    if (CD.cardsUp.Count != 0) {
      return false;
    }

    foreach (var item in CardStorage.cardsWildList) {
      if (item == CD) {
        return true;
      }
    }

    if (Heroes.dragonActive > 0) {
      return false;
    }

    for (int i = 0; i < LevelCash.wildValues.Length; i++) //перебираю занчения дикаря
    {
      // A 0 marks a free slot, and the card takes the first one found.
      if (LevelCash.wildValues[i] == 0) //если нашелся свободный
      {
        LevelCash.wildValues[i] = CD.value;

        CD.CARD_GOAWAY.fCollectedWild(i);
        foreach (var item in CD.cardsDown) {
          item.cardsUp.Remove(CD);
          item.fRaycast();
        }

        CardStorage.fRemoveCardOnField(CD);
        CardStorage.cardsWildList.Add(CD);

        // Levels are numbered from 1, so level 1 sets index 0.
        Game.wildCardGot[Game.currentLevel - 1] = true;
        ProfilerSaver.fSaveLevels();
        ProfilerSaver.fSaveWilds();
        ProfilerSaver.fSaveFile();
        return false;
      }
    }

    return true;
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

    if (!CD.active) {
      return;
    }

    if (!fSetActive()) {
      return;
    }

    CardStorage.fSave();

    Heroes.fDropHero();

    fCollectCard();

    CardStorage.cardsWildList.Remove(CD);

    for (int i = 0; i < LevelCash.wildValues.Length; i++) {
      // Only the first slot holding this value is cleared; slots {4, 9, 0} become {4, 0, 0} after
      // the 9 is collected, freeing that slot for the next wild card.
      if (LevelCash.wildValues[i] == CD.value) {
        LevelCash.wildValues[i] = 0;
        break;
      }
    }

    // The rearrangement runs after the list and slots are updated, so it sees the row without this
    // card.
    CardController.fRelocationWildCard(CD);
  }
  //----------------------------------------------------------------------------
  void fCollectCard () {
    CD.CARD_COLLECTOR.fCollectCard();
    CD.CARD_COLLECTOR.fCollect();
  }
  //----------------------------------------------------------------------------
  void fRaycast () {
    // Same cover update as Card_K: each card below drops this one from cardsUp, and W cards retry
    // the wild row.
    foreach (var item in CD.cardsDown) {
      item.cardsUp.Remove(CD);
      if (item.type == CardType.W) {
        item.gameObject.GetComponent<Card_W>().fSetActive();
      }
      item.fRaycast();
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
