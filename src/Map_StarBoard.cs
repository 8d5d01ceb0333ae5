/*
 * Sets a world's star label once: an open world shows the stars earned in its packs out of
 * maxWorldStars; a world whose previous world is open shows all stars out of its cost; any other
 * world shows only its cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_StarBoard : MonoBehaviour {
    public Text starAmount;
    public int world;

    void Start () {
        string open = GameSystems.fGetAllStars(world * Game.packsInWorld, (world + 1) * Game.packsInWorld) + "/" + Game.maxWorldStars;
        string close = GameSystems.fGetAllStars() + "/" + Game.worldCost[world];
        string locked = "" + Game.worldCost[world];
        starAmount.text = Game.levelOpen[world * Game.packsInWorld, 0] == true ? open : Game.levelOpen[(world-1) * Game.packsInWorld , 0] == true ? close : locked;
	}
}
