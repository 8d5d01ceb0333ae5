/*
 * Finds cards above or below a card by casting rays from eight points around it along its up axis.
 * The downward search sends "fSetActive" to every card it hits. The upward search only reports
 * whether anything was hit. fRaycastCards compares stored positions against rectangles on other
 * field cards and writes log output only.
 */
using UnityEngine;
using System.Collections.Generic;

public class Raycaster {
  //----------------------------------------------------------------------------
  private static List<RaycastHit> fRaycast (CardData CD, bool down) {
    int counter = 0;
    RaycastHit hit;
    Ray ray;

    List<RaycastHit> hitList = new List<RaycastHit>();

    // The 3×3 grid minus its centre gives 8 rays.
    for (int i = 0; i < 3; i++) {
      for (int j = 0; j < 3; j++) {
        if (i == 1 && j == 1) {
          continue;
        }

        // Offsets are -1, 0 and +1 card sizes on x and z, each shifted by half the absolute
        // rotation on that axis. The direction is currentTransform.up, flipped for a downward
        // search.
        ray = new Ray(new Vector3(CD.position.x - Const.cardSize.x + (i * Const.cardSize.x) + System.Math.Abs(CD.rotation.x / 2), CD.position.y, CD.position.z - (Const.cardSize.z) + (j * Const.cardSize.z) + System.Math.Abs(CD.rotation.z / 2)), CD.currentTransform.up * (down ? -1 : 1));

        // Only hits within 200 units count, and each ray keeps only its nearest hit.
        if (Physics.Raycast(ray, out hit, 200f)) {
          hitList.Add(hit);
        }

        counter++;
      }
    }

    return hitList;
  }
  //----------------------------------------------------------------------------
  public static void fRaycastDown (CardData CD) //пройтись по картам, отправляет сообщение карте, которая встретилась;
  {
    List<RaycastHit> hitList = fRaycast(CD, true);

    foreach (RaycastHit item in hitList) {
      // A card hit by several rays receives fSetActive once per hit.
      item.transform.SendMessage("fSetActive");
    }
  }
  //----------------------------------------------------------------------------
  public static bool fRaycastUp (CardData CD) {
    List<RaycastHit> hitList = fRaycast(CD, false);
    // Any single hit from the 8 rays means something lies on top.
    if (hitList.Count > 0) {
      return true;
    }

    return false;
  }
  //----------------------------------------------------------------------------
  private static bool fEnterPoint (float start, float end, float point) {
    // The range is inclusive in either order: a point of 2.5 lies inside both (2, 3) and (3, 2).
    if (point >= start && point <= end || point <= start && point >= end) {
      return true;
    }
    return false;
  }
  //----------------------------------------------------------------------------
  public static void fRaycastCards (CardData CD) {
    foreach (var item in CardStorage.cardsOnFieldList) {
      if (item == CD) {
        continue;
      }

      // Each other card counts as a rectangle 1 wide in x and 2 high in y, starting at its world
      // position.
      float startPoint = item.gameObject.GetComponent<Transform>().position.x;
      float endPoint = item.gameObject.GetComponent<Transform>().position.x + 1f;
      float checkPoint = CD.gameObject.GetComponent<Transform>().position.x;

      if (fEnterPoint(startPoint, endPoint, checkPoint)) {
        startPoint = item.gameObject.GetComponent<Transform>().position.y;
        endPoint = item.gameObject.GetComponent<Transform>().position.y + 2f;
        checkPoint = CD.gameObject.GetComponent<Transform>().position.y;

        if (fEnterPoint(startPoint, endPoint, checkPoint)) {
          Debug.Log("Step 1. Enter");
          Debug.Log(item.gameObject.transform.position);
          Debug.Log(CD.gameObject.transform.position);
        }
      }

      startPoint = item.gameObject.GetComponent<Transform>().position.x;
      endPoint = item.gameObject.GetComponent<Transform>().position.x + 1f;
      // The second test checks the card's opposite corner, at position plus (1, 2).
      checkPoint = CD.gameObject.GetComponent<Transform>().position.x + 1f;

      if (fEnterPoint(startPoint, endPoint, checkPoint)) {
        startPoint = item.gameObject.GetComponent<Transform>().position.y;
        endPoint = item.gameObject.GetComponent<Transform>().position.y + 2f;
        checkPoint = CD.gameObject.GetComponent<Transform>().position.y + 2f;

        if (fEnterPoint(startPoint, endPoint, checkPoint)) {
          Debug.Log("Step 2. Enter in " + item.gameObject.transform.position);
        }
      }
    }
  }
  //----------------------------------------------------------------------------
}
