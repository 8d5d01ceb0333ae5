/*
 * Holds inspector references to one page indicator's object, rect and image, with no behaviour of
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pagin : MonoBehaviour
{
    public GameObject obj;
    public RectTransform rect;
    public Image img;
}
