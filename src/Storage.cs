/*
 * Shared data definitions. LevelSettings is an editor-created asset describing the level layout,
 * Const holds fixed sizes, positions and speeds, and Game holds the mutable progress state that
 * other classes read and write as statics. Game's sizes stay zero and its level arrays stay null
 * until Loader copies them from LevelSettings. currentLevel and levelWay derive level numbers from
 * packSelect and levelSelect.
 */
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "LevelSettings", menuName = "MyAssets/LevelSettings")]

public class LevelSettings : ScriptableObject
{
    public int worldAmount;
    public int packAmount;
    public int levelAmount;
    public int maxStars;
    public int[] worldCost;
    public int[] dialoguesPack;
    public int[] minigamePack;
    public int[] hiddenPack;
    public int[] levelEffectsOpen;
    public bool[] levelJoker;
    public int[] levelsChanceGetNeededCard;
    public LevelSettings()
    {

    }
};
public class Const
{
    public static Vector3 cardSize = new Vector3(0.5f, 0.1f, 0.78f);
    public static Vector3 finishPosition = new Vector3(0.0f, -4.15f, -50.0f);
    public static Vector3 wildPosition = new Vector3(1.65f, -4.15f, -10f);
    public static int heroCount = 5;
    public static int shopeObjectCount = 7;
    /// <summary>
    /// Used as the wildcard slot's item number, so it lies outside the 0–6 range of boughtShopItem.
    /// </summary>
    public static int wildCardsShopeValue = -1;
    public static int dialogCount = 11;
    public static int miniGameCount = 10;
    public static int hiddenObjectsCount = 10;
    public static int maxCardsCombo = 9;
    public static float offSetStepProgress = 0.05f;
    public static float moveSpeed = 17.0f;
    public static float rotateSpeed = 6.0f;
    public static int jokerValue = 999;
}

public class Game
{
    public static int worldAmount;

    public static int packAmount;

    public static int levelAmount;

    public static int maxStars;

    public static bool activeItem = false;

    public static int packsInWorld;

    public static int backsInWorld = 2;

    public static int levelsInPack;

    public static int packSelect = 0;

    public static int levelSelect = 0;

    public static int[] worldCost;

    public static int[] dialoguesPack;

    public static int[] minigamePack;

    public static int[] hiddenPack;

    public static int[] levelsChanceGetNeededCard;

    public static int[] effectsOpen;

    public static bool[] jokerInLevel;

    public static bool[] wildCardGot;

    /// <summary>
    /// Sized from Const when the class loads, unlike levelOpen and levelStars, which Loader
    /// allocates.
    /// </summary>
    public static bool[] heroOpen = new bool[Const.heroCount];

    public static bool[] boughtShopItem = new bool[Const.shopeObjectCount];

    public static bool[] beansOpen = new bool[5];

    public static bool[,] levelOpen;

    public static bool[] levelPlayOpen;

    public static int[,] levelStars;

    public static bool[] dialogues = new bool[Const.dialogCount];

    public static bool[] minigames = new bool[Const.miniGameCount];

    public static bool[] hidden = new bool[Const.hiddenObjectsCount];

    public static int money = 0;

    /// <summary>
    /// 1-based overall level number: with 8 levels per pack, pack 2 level 3 gives 8 × 2 + 3 + 1 =
    /// 20.
    /// </summary>
    public static int currentLevel
    {
        get { return (levelsInPack * packSelect) + (levelSelect) + 1; }
    }

    public static int maxWorldStars
    {
        // Three stars per level across one world: with 8 levels and 4 packs, 3 × 8 × 4 = 96.
        get { return 3 * levelsInPack * packsInWorld; }
    }

    public static string levelWay
    {
        // Gives the world number and a 1-based level number within that world. With packsInWorld
        // 4, levelsInPack 8, packSelect 5 and levelSelect 2, the path is Levels/Pack_1/Level_11,
        // since 2 + 8 × 1 + 1 = 11.
        get { return "Levels/Pack_" + packSelect / packsInWorld + "/Level_" + (levelSelect + ((levelsInPack * (packSelect % packsInWorld)) + 1)); }
    }

    public static int beans = 0;

    public static int lifes = 5;

    public static int lifesMax = 5;

    public static DateTime newLifeDate;

    public static TimeSpan[] lifeRestoreTime = new TimeSpan[]
    {
    new TimeSpan(0, 5, 0),
    new TimeSpan(0, 10, 0),
    new TimeSpan(0, 15, 0),
    new TimeSpan(0, 20, 0),
    new TimeSpan(0, 25, 0)
    };
}
