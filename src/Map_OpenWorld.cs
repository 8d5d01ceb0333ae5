/*
 * Offers to unlock a world for money. fShowWindow must run first: it stores the world that
 * fOpenWorld later unlocks, and it enables the OK button only when there is enough money.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map_OpenWorld : MonoBehaviour {
    public int[] prices;
    public GameObject worldLockedWindow;
    public Text openWorldText;
    public GUI_ButtonState buttonOk;
    int world;
	
    public void fShowWindow(int pack)
    {
        worldLockedWindow.SetActive(true);
        world = GameSystems.fConvertPackToWorld(pack);
        if(Game.money >= prices[world])
        {
            buttonOk.OnEnable();
        }
        else
        {
            buttonOk.OnDisable();
        }
        openWorldText.text = "This world was locked.\nOpen this for " + prices[world] + " money?";
    }

    public void fOpenWorld()
    {
        // Opens every level of all packs up to the end of this world, earlier worlds included;
        // with 8 packs per world, world 2 opens packs 0 to 23.
        for(int i = 0;i<(world+1)*Game.packsInWorld;i++)
        {
            for(int j = 0;j<Game.levelsInPack;j++)
            {
                Game.levelOpen[i, j] = true;
            }
        }
        // The price is deducted, and the shop, level data and profile are saved before the map
        // reloads.
        Game.money -= prices[world];
        ProfilerSaver.fSaveShop();
        ProfilerSaver.fSaveLevels();
        ProfilerSaver.fSaveFile();
        worldLockedWindow.SetActive(false);
        SceneManager.fLoadScene(Scenes.map);
    }
}
