/*
 * Sprite set shared by the map's pack and level buttons for their open, closed and selected looks.
 */
using UnityEngine;

public class MapData : MonoBehaviour {
    public Sprite packOpen, packClose, levelOpen, levelClose, levelCloseSelect;
}
