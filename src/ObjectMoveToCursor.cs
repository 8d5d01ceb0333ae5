/*
 * Moves this object to the world point under the mouse every frame.
 */
using UnityEngine;

public class ObjectMoveToCursor : MonoBehaviour {


	void Update () {
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
