/*
 * Moves a card to a destination over several physics steps. Each public method sets a target
 * position, rotation and speed on the shared CardData, then enables the component. FixedUpdate
 * steps toward the target and, on arrival, runs the follow-up work for that mode and disables
 * itself again. isWild and isGTFO carry the mode over to arrival.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

[AddComponentMenu("Scripts/Card/Card_GoAway")]
public class Card_GoAway : MonoBehaviour {
  public CardData CD;
  bool isGTFO;

  bool isWild;
  //----------------------------------------------------------------------------
  float time = 45;
  float speed = 7;
  //----------------------------------------------------------------------------
  void Awake () {
    isGTFO = false;

    // The speed the card starts with becomes the base. Each mode sets CD.speed to a multiple of
    // it; a base of 7 gives 21 for collected and wild cards, 245 for fGTS and 3885 for fGTFO.
    speed = CD.speed;
  }
  //----------------------------------------------------------------------------
  public void fGTS () {
    CD.speed = speed * 35;
    enabled = true;
  }
  //----------------------------------------------------------------------------
  public void fCollectedCard () {
    CD.speed = speed * 3;
    // Each collected card lands 0.5 lower on z than the one before it, so with 4 cards already
    // collected the target z is Const.finishPosition.z - 2.
    CD.finishPosition = new Vector3(Const.finishPosition.x, Const.finishPosition.y, Const.finishPosition.z - 0.5f * CardStorage.cardsCollectedList.Count);
    // Rotations at or below -180 target -720 and the others target -360; both are whole turns, so
    // the card ends upright.
    if (CD.rotation.z <= -180) {
      CD.finishRotation = new Vector3(0, 0, -720);
    }
    else {
      CD.finishRotation = new Vector3(0, 0, -360);
    }

    // Setting z first keeps the card at its final depth for the whole flight, so only x and y
    // change while it moves.
    CD.position = new Vector3(CD.position.x, CD.position.y, CD.finishPosition.z);
    enabled = true;
  }
  //----------------------------------------------------------------------------
  public void fCollectedCardDeck () {
    CD.finishPosition = new Vector3(Const.finishPosition.x, Const.finishPosition.y, Const.finishPosition.z - 0.5f * CardStorage.cardsCollectedList.Count);
    CD.position = new Vector3(CD.position.x, CD.position.y, CD.finishPosition.z);
    enabled = true;
  }
  //----------------------------------------------------------------------------
  public void fCollectedWild (int slot) {
    CD.rotation = new Vector3(0, 0, 0);
    CD.finishRotation = new Vector3(0, 0, 0);

    // Each slot is 0.4 further right and 0.5 lower on z; slot 2 targets wildPosition plus (0.8, 0,
    // -1).
    CD.finishPosition = new Vector3(Const.wildPosition.x + 0.4f * slot, Const.wildPosition.y, Const.wildPosition.z - 0.5f * slot);
    CD.speed = speed * 3;

    CD.position = new Vector3(CD.position.x, CD.position.y, CD.finishPosition.z);

    isWild = true;
    enabled = true;
  }
  //----------------------------------------------------------------------------
  public void fCollectedWild () {
    CD.finishPosition = new Vector3(Const.finishPosition.x, Const.finishPosition.y, Const.finishPosition.z - 0.5f * CardStorage.cardsCollectedList.Count);
    CD.finishRotation = new Vector3(0, 0, 0);

    CD.speed = speed * 3;
    CD.position = new Vector3(CD.position.x, CD.position.y, CD.finishPosition.z);
    enabled = true;
  }
  //----------------------------------------------------------------------------
  public void fGTFO () {
    isGTFO = true;
    // Sends the card far off the table; isGTFO makes its animation reset when it arrives.
    CD.finishPosition = new Vector3(-20, 0, 20);
    CD.speed = speed * 555;

    enabled = true;
  }
  //----------------------------------------------------------------------------
  void FixedUpdate () {
    if (CD.transform.localPosition != CD.finishPosition) //Если карта не достигла пункт назначения
    {
      if (isWild) {
        CD.colliderEnabled = false;
      }

      // Exact Vector3 equality ends the flight; MoveTowards returns the target itself on the last
      // step, so the check is met.
      CD.transform.localPosition = Vector3.MoveTowards(CD.transform.localPosition, CD.finishPosition, CD.speed); //переношу карту к пункту назначения
      // The turn step grows as the card nears its target: with 3 units left in x and 1.5 in y, the
      // card turns at most 135 / 4.5 = 30 degrees per step.
      CD.rotation = Vector3.MoveTowards(CD.rotation, CD.finishRotation, 135f / (Math.Abs(CD.position.x - CD.finishPosition.x) + Math.Abs(CD.position.y - CD.finishPosition.y)));
      CD.position = CD.transform.localPosition;
    }
    else //если достигла
    {
      if (isWild) {
        CD.colliderEnabled = true;
        isWild = false;
        AudioManager.fPlaySound(AudioKey.sound41);
      }
      if (isGTFO) {
        isGTFO = false;
        CD.CARD_ANIMATION.fResetAnimation();
      }

      // Every arrival, in any mode, runs validation and the optional card hints before the
      // component turns itself off until a mode method enables it again.
      Validator.gate.fValidate();

      if (Game.boughtShopItem[5] && Game.activeItem && LevelLoader.loaded) {
        CardStorage.fLightCard();
      }

      if (Game.currentLevel == 1 && Options.help && LevelLoader.loaded) {
        CardStorage.fLightCard();
      }

      enabled = false; //скрипт на ожидание
    }
  }
}
