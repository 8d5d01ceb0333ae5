/*
 * Sets and clears the hover flag on a card as the mouse enters and leaves it. Whether a hover is
 * allowed depends on the window, level and animation state, on the card type, and on whether the
 * card must first be unlocked.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Card/Card_Selector")]
public class Card_Selector : MonoBehaviour {
  public CardData CD;
  bool needsUnlock;
  //----------------------------------------------------------------------------
  void Start () {
    // needsUnlock ends false only for a W card found in cardsWildList. It is worked out once at
    // Start, so later changes to the wild list do not affect it.
    if (CD.type == CardType.W) {
      if (CardStorage.cardsWildList.Count > 0) {
        foreach (CardData item in CardStorage.cardsWildList) {
          if (CD == item) {
            needsUnlock = false;
            break;
          }
          else {
            needsUnlock = true;
          }
        }
      }
      else {
        needsUnlock = true;
      }
    }
    else {
      needsUnlock = true;
    }
  }
  //----------------------------------------------------------------------------
  void OnMouseEnter () {
    if (State.anyWindowsActive) {
      return;
    }

    if (!LevelLoader.loaded) {
      return;
    }

    if (LevelLoader.finish) {
      return;
    }

    if (CardStorage.gate.dublAnimationEnable) {
      return;
    }

    // S cards never highlight.
    if (CD.type == CardType.S) {
      return;
    }

    if (CardStorage.gate.s_ObjectEnable && CD.type != CardType.C) {
      return;
    }

    // While an S object is active, only C cards highlight, and they do so even when locked.
    if (CardStorage.gate.s_ObjectEnable && CD.type == CardType.C) {
      CD.onHover = true;
    }

    // Wild-row cards highlight freely; all other cards need CD.unlocked.
    if (needsUnlock) {
      if (CD.unlocked) {
        CD.onHover = true;
      }
    }
    else {
      CD.onHover = true;
    }
  }
  //----------------------------------------------------------------------------
  void OnMouseExit () {
    // While the amulet hover is set, leaving the card keeps its highlight.
    if (CD.amuletHover) {
      return;
    }

    CD.onHover = false;
  }
  //----------------------------------------------------------------------------
}
