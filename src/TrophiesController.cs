/*
 * Holds the static trophy table and updates its progress. fPrepareTrophies must run first to build
 * trophies from TrophieData with localized texts. The fAdd methods then raise amount at fixed
 * indices, either by counting events or by setting it once a game-state condition holds.
 * fTrophieDone compares amount with amountToGet.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrophiesController
{
    public static Trophie[] trophies;

    public static void fPrepareTrophies(TrophieData[] t)
    {
        // Replaces the whole table with fresh entries, so any earlier amount and showed values are
        // lost and amount starts at 0.
        trophies = new Trophie[t.Length];
        for (int i = 0; i < t.Length; i++)
        {
            trophies[i] = new Trophie();
            // With key "x" the three lookups are x_name, x_description and x_reward.
            trophies[i].name = Localizator.fGetText(t[i].key + "_name");
            trophies[i].description = Localizator.fGetText(t[i].key + "_description");
            trophies[i].rewardText = Localizator.fGetText(t[i].key + "_reward");
            trophies[i].amountToGet = t[i].amountToGet;
            trophies[i].reward = t[i].reward;
            trophies[i].sprite = t[i].sprite;
        }
    }

    public static bool fTrophieDone(int key)
    {
        // A trophy whose amountToGet is 0 or less counts as done at once, since amount starts at
        // 0.
        return trophies[key].amount >= trophies[key].amountToGet;
    }

    public static void fAddTrophie(int key, int value)
    {
        // No upper clamp is applied, and amount above amountToGet still counts as done.
        TrophiesController.trophies[key].amount += value;
    }

    public static void fAddLevel()
    {
        // The threshold is (levelsInPack * packsInWorld * 3 - 6) times worldAmount. For example,
        // 10, 3 and 2 give (90 - 6) * 2 = 168.
        if (GameSystems.fGetAllStars() >= (Game.levelsInPack * Game.packsInWorld * 3 - 6) * Game.worldAmount)
            trophies[14].amount = 1;
    }

    public static void fAddBeans()
    {
        int beansFound = 0;
        for (int i = 0; i < Game.beansOpen.Length; i++)
        {
            if (Game.beansOpen[i])
            {
                beansFound++;
            }
        }
        // Five opened entries are enough, however long beansOpen is.
        if (beansFound >= 5)
        {
            trophies[13].amount = 1;
        }
    }

    public static void fAddMoney()
    {
        if (Game.money >= trophies[4].amountToGet)
        {
            // amount is set to the target rather than incremented, so repeated calls give the same
            // result, and it is not lowered if money later drops.
            trophies[4].amount = trophies[4].amountToGet;
        }
    }

    public static void fAddKnight()
    {
        TrophiesController.trophies[7].amount++;
    }

    public static void fAddGoblin()
    {
        TrophiesController.trophies[8].amount++;
    }

    public static void fAddGolem()
    {
        TrophiesController.trophies[9].amount++;
    }

    public static void fAddDragon()
    {
        TrophiesController.trophies[10].amount++;
    }

    public static void fAddMage()
    {
        TrophiesController.trophies[11].amount++;
    }

    public static void fAddWorldStars()
    {
        // Checks five fixed pack ranges. For world i = 1 with 3 packs per world, the arguments are
        // 3 and 6. If any single world meets the threshold, trophy 6 is set.
        for (int i = 0; i < 5; i++)
        {
            if (GameSystems.fGetAllStars(i * Game.packsInWorld, Game.packsInWorld * (i + 1)) >= Game.levelsInPack * Game.packsInWorld * 3 - 6)
            {
                trophies[6].amount = 1;
            }
        }
    }

    public static void fAddAmulets()
    {
        // This needs the count to equal shopeObjectCount exactly, not just reach it.
        if (GameSystems.fGetStoreObject() == Const.shopeObjectCount)
        {
            trophies[3].amount = 1;
        }
    }

    public static void fAddCombo(int combo)
    {
        if (combo >= 15)
        {
            trophies[2].amount = 1;
        }
    }

    public static void fAddMiniGame()
    {
        int minigamesDone = 0;
        for (int i = 0; i < Game.minigames.Length; i++)
        {
            if (Game.minigames[i])
            {
                minigamesDone++;
            }
        }
        // One finished minigame sets trophy 1, and reaching Const.miniGameCount also sets trophy
        // 5.
        if (minigamesDone >= 1)
        {
            trophies[1].amount = 1;
        }
        if (minigamesDone >= Const.miniGameCount)
        {
            trophies[5].amount = 1;
        }
    }

    public static void fAddObject()
    {
        int hiddenDone = 0;
        for (int i = 0; i < Game.hidden.Length; i++)
        {
            if (Game.hidden[i])
            {
                hiddenDone++;
            }
        }
        if (hiddenDone >= Const.hiddenObjectsCount)
        {
            trophies[0].amount = 1;
        }
    }

    /// <summary>
    /// Re-evaluates the condition-based trophies only. The per-event counters such as fAddKnight
    /// and fAddCombo are not called here, because they need an event or a value.
    /// </summary>
    public static void fCheckStaticTrophies()
    {
        TrophiesController.fAddAmulets();
        TrophiesController.fAddWorldStars();
        TrophiesController.fAddLevel();
        TrophiesController.fAddMiniGame();
        TrophiesController.fAddMoney();
        TrophiesController.fAddBeans();
        TrophiesController.fAddObject();
    }
}
