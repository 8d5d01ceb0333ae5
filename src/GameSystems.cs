/*
 * Derives progression from the shared statics in Game: it converts packs to worlds, totals stars
 * from levelStars, finds the furthest open level in levelOpen, and unlocks levels. fOpenNextLevel
 * first tries fOpenMaxWorld and otherwise opens the next level when fCanOpenNextWorld allows its
 * world. A new world is allowed only if the previous world has enough levels with at least one
 * star. The remaining methods match currentLevel against the level lists for dialogues, minigames
 * and hidden scenes. packsInWorld and levelsInPack are divisors and array sizes here, so Loader
 * has to have set them first.
 */
using UnityEngine;

public class GameSystems : Game
{
    public static int fConvertPackToWorld(int pack)
    {
        // Integer division: with packsInWorld 4, packs 0–3 are world 0 and pack 5 is world 1.
        return pack / packsInWorld;
    }

    public static int fGetCurrentBack()
    {
        // With packsInWorld 4 and backsInWorld 2, each background covers 2 packs, so pack 5 gives
        // 5 / 2 = 2.
        return packSelect / (packsInWorld/backsInWorld);
    }

    public static int fGetAllStars()
    {
        return fGetAllStars(0, packAmount);
    }

    public static int fGetAllStars(int pack)
    {
        int starValue = 0;

        for (int level = 0; level < levelsInPack; level++)
        {
            // Negative entries are skipped, so they never lower the total.
            if (levelStars[pack, level] >= 0)
            {
                starValue += levelStars[pack, level];
            }
        }

        return starValue;
    }

    /// <summary>
    /// Sums the packs in the half-open range [min, max). The parameterless overload passes 0 and
    /// packAmount to cover the whole game.
    /// </summary>
    public static int fGetAllStars(int min, int max)
    {
        int starValue = 0;

        for (int pack = min; pack < max; pack++)
        {
            for (int level = 0; level < levelsInPack; level++)
            {
                if (levelStars[pack, level] >= 0)
                {
                    starValue += levelStars[pack, level];
                }
            }
        }

        return starValue;
    }

    /// <summary>
    /// Walks levels in order and returns {pack, level} of the last open level before the first
    /// closed one. Open levels after a gap are ignored. If level 0 of pack 0 is closed the result
    /// is {0, 0}.
    /// </summary>
    public static int[] fGetMaxOpenLevel()
    {
        int[] value = new int[2];

        for (int pack = 0; pack < packAmount; pack++)
        {
            for (int level = 0; level < levelsInPack; level++)
            {
                if (levelOpen[pack, level])
                {
                    value[0] = pack;
                    value[1] = level;
                }
                else
                {
                    return value;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// Returns the highest pack among 0–39 whose level 0 is open, or 0 if none is. Unlike
    /// fGetMaxOpenLevel it looks past gaps. levelOpen needs at least 40 packs for this loop.
    /// </summary>
    public static int fGetLastPackOpen()
    {
        int pack = 0;

        for (int packNumb = 0; packNumb < 40; packNumb++)
        {
            if (levelOpen[packNumb, 0])
            {
                pack = packNumb;
            }
        }

        return pack;
    }

    /// <summary>
    /// With levelsInPack 8, (2, 7) gives (3, 0) and (2, 3) gives (2, 4). The pack can go past the
    /// last one, which fOpenNextLevel and fOpenMaxWorld check for.
    /// </summary>
    public static int[] fGetNextLevel(int pack, int lvl)
    {
        int[] value = new int[2];

        int nextPack = pack;
        int nextLvl = lvl + 1;

        if (nextLvl >= levelsInPack)
        {
            nextLvl = 0;
            nextPack++;
        }

        value[0] = nextPack;
        value[1] = nextLvl;

        return value;
    }

    public static void fIncrementLevel()
    {
        levelSelect++;

        if (levelSelect >= levelsInPack)
        {
            // After the last level of a pack, the pack only advances if the next pack's world is
            // unlocked; otherwise selection goes back to level 0 of the same pack.
            if (fCanOpenNextWorld(packSelect + 1))
            {
                packSelect++;
            }
            levelSelect = 0;
        }
    }

    public static void fOpenNextLevel(int pack, int level)
    {
        int[] nextLvl = fGetNextLevel(pack, level);

        if (nextLvl[0] >= packAmount)
        { 
            return;
        }

        // When fOpenMaxWorld opens the first level of a new world, nothing else is opened in this
        // call.
        if (fOpenMaxWorld())
        {
            return;
        }

        if (fCanOpenNextWorld(nextLvl[0]))
        {
            levelOpen[nextLvl[0], nextLvl[1]] = true;
        }
    }

    /// <summary>
    /// Acts only when the furthest open level is the last level of the last pack in its world. In
    /// that case it opens level 0 of the next pack if that world is allowed. With 4 packs of 8
    /// levels per world, a furthest level of (3, 7) opens (4, 0).
    /// </summary>
    private static bool fOpenMaxWorld()
    {
        int[] maxLvl = fGetMaxOpenLevel();

        int[] nextMaxLvl = fGetNextLevel(maxLvl[0], maxLvl[1]);

        if (nextMaxLvl[0] >= packAmount)
        {
            return false;
        }

        if (maxLvl[0] % packsInWorld == packsInWorld - 1 &&
            maxLvl[1] == levelsInPack - 1)
        {
            if (fCanOpenNextWorld(nextMaxLvl[0]))
            {
                levelOpen[nextMaxLvl[0], 0] = true;
                return true;
            }
         }

        return false;
    }

    /// <summary>
    /// Same rule as the overload below, applied to the pack after packSelect.
    /// </summary>
    public static bool fCanOpenNextWorld()
    {
        int starredLevels = 0;

        int nextWorld = fConvertPackToWorld(packSelect + 1);

        if (nextWorld == fConvertPackToWorld(fGetMaxOpenLevel()[0]))
        {
            return true;
        }

        if(nextWorld > 0)
        {
            nextWorld--;
        }
        else
        {
            return true;
        }

        int minPack = nextWorld * packsInWorld;
        int maxPack = nextWorld * packsInWorld + packsInWorld;

        for (int pack = minPack; pack < maxPack; pack++)
        {
            for (int lvl = 0; lvl < levelsInPack; lvl++)
            {
                if (levelStars[pack, lvl] >= 1)
                {
                    starredLevels++; 
                }
            }
        }

        if (starredLevels >= packsInWorld * levelsInPack - 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The world of nextPack is allowed when it is the furthest open level's world or world 0.
    /// Otherwise every level of the previous world is scanned, and the world opens if at most two
    /// of them have no star. With 4 packs × 8 levels = 32, 30 starred levels are enough.
    /// </summary>
    public static bool fCanOpenNextWorld(int nextPack)
    {
        int starredLevels = 0;

        int nextWorld = fConvertPackToWorld(nextPack);

        if (nextWorld == fConvertPackToWorld(fGetMaxOpenLevel()[0]))
        {
            return true;
        }

        if (nextWorld > 0)
        {
            nextWorld--;
        }
        else
        {
            return true;
        }

        int minPack = nextWorld * packsInWorld;
        int maxPack = nextWorld * packsInWorld + packsInWorld;

        for (int pack = minPack; pack < maxPack; pack++)
        {
            for (int lvl = 0; lvl < levelsInPack; lvl++)
            {
                if (levelStars[pack, lvl] >= 1)
                {
                    starredLevels++;
                }
            }
        }

        if (starredLevels >= packsInWorld * levelsInPack - 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Also true if levelSelect has run past the last level.
    /// </summary>
    public static bool fIsLastLevelInPack()
    {
        return levelSelect >= levelsInPack - 1;
    }

    /// <summary>
    /// dialoguesPack and dialogues are read in parallel. Entry i is due when currentLevel, which is
    /// 1-based, equals dialoguesPack[i] and dialogues[i] is false.
    /// </summary>
    public static bool fDialogueTime()
    {
        int dialogIndex = 0;

        foreach (int level in dialoguesPack)
        {
            if(currentLevel == level && !dialogues[dialogIndex])
            {
                return true;
            }

            dialogIndex++;
        }

        return false;
    }

    /// <summary>
    /// Same check, but it only answers true for the listed levels 1, 33, 65, 97 and 129.
    /// </summary>
    public static bool fDialogueTimeLvl()
    {
        int dialogIndex = 0;

        foreach (int level in dialoguesPack)
        {
            if (currentLevel == level && !dialogues[dialogIndex])
            {
                if (level == 1 || level == 33 || level == 65 || level == 97 || level == 129)
                {
                    return true;
                }
            }

            dialogIndex++;
        }

        return false;
    }

    /// <summary>
    /// Returns the index of the first entry equal to currentLevel, or dialoguesPack.Length when no
    /// entry matches.
    /// </summary>
    public static int fGetDialog()
    {
        int dialogIndex = 0;

        foreach (int level in dialoguesPack)
        {
            if (currentLevel == level)
            {
                return dialogIndex;
            }

            dialogIndex++;
        }

        return dialogIndex;
    }

    public static bool fMinigameTime()
    {
        foreach (int level in minigamePack)
        {
            if (currentLevel == level)
            {
                return true;
            }
        }

        return false;
    }

    public static bool fHiddenTime()
    {
        int hiddenIndex = 0;

        foreach (int level in hiddenPack)
        {
            if (currentLevel == level && !hidden[hiddenIndex])
            {
                return true;
            }

            hiddenIndex++;
        }

        return false;
    }

    public static int fGetStoreObject()
    {
        int boughtItem = 0;
        for(int a = 0; a < boughtShopItem.Length; a++)
        {
            if (boughtShopItem[a])
            {
                boughtItem++;
            }
        }

        return boughtItem;
    }

    /// <summary>
    /// True for every fourth pack: packSelect 3, 7, 11 and so on.
    /// </summary>
    public static bool fMiniGamePack()
    {
        if((packSelect + 1) % 4 == 0)
        {
            return true;
        }

        return false; 
    }
}
