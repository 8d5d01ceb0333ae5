/*
 * Passes a click on this object to the dialogue controller, along with this button's signature
 * string.
 */
using UnityEngine;

public class Dialogues_Button : MonoBehaviour {
  public Dialogues_Controller DC;
  public string signature;
  //------------------------------------
  void OnMouseDown () {
    DC.fClick(signature);
  }
  //------------------------------------
}
