/*
 * Ends a level once. fFinish stamps the end time and starts a coroutine that blocks input, lets
 * flying coins land, turns each remaining deck card into a coin, then rates and saves the result.
 * Stars come from how many non-wild cards are left on the field. They are stored only if better
 * than the level's best, and the bonus-adjusted money is added to the total. After saving, the
 * window shows time, combo and money, stars appear one at a time, and fToMap or fNextLevel picks
 * the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

public class Finish : MonoBehaviour
{
    public GameObject finishWindow, blocker;
    public CointCreator CC;
    public float starTimeout;
    public TextMeshProUGUI quality, time, maxCombo, money, getMoney, allMoney, world, level;
    public GameObject[] stars = new GameObject[3];

    DateTime startTime, endTime;
    int currentStar, maxStar;


    void Start()
    {
        // The shown time runs from when this component starts to the call of fFinish.
        startTime = DateTime.Now;
    }

    public void fFinish()
    {
        // The static finish flag stops a second call from running the coroutine again.
        if (LevelLoader.finish)
            return;

        LevelLoader.finish = true;

        endTime = DateTime.Now;
        StartCoroutine(fConvertCardToMoney());
    }    

    public IEnumerator fConvertCardToMoney()
    {
        blocker.SetActive(true);
        // Gives coins already in flight time to land before the deck is cashed in.
        if (CointCreator.gate.coins.Count > 0)
        {
            yield return new WaitForSeconds(1.5f);
        }

        if (CardStorage.cardsInDeckList.Count > 0)
        {
            // Walks the deck from its last card backward, spawning a coin at each card 0.15 s
            // apart; for example, 4 deck cards take 0.6 s, followed by a 1.5 s wait.
            for (int i = CardStorage.cardsInDeckList.Count - 1; i >= 0; i--)
            {
                CardStorage.cardsInDeckList[i].gameObject.GetComponent<Card_Deck>().fCollectCardAfterFinish();
                CC.fCreate(CardStorage.cardsInDeckList[i].transform.position);
                yield return new WaitForSeconds(0.15f);
            }
            yield return new WaitForSeconds(1.5f);
        }

        // fSaveAll sets maxStar, which fAddStars and fShowStars read later.
        fSaveAll();
        yield return new WaitForSeconds(0.5f);
        blocker.SetActive(false);
        fAddStars();
        ProfilerSaver.fSaveHeroes();

        fUpdateFields();

        // The trophy counts (hero uses, the combo) are written with the level's results.
        ProfilerSaver.fSaveTrophies();
        ProfilerSaver.fSaveFile();
        StartCoroutine(fShowStars());

        TrophiesController.fCheckStaticTrophies();
    }

    public void fSaveAll()
    {
        int cardsLeft = 0;
        for (int i = 0; i < CardStorage.cardsOnFieldList.Count; i++)
        {
            if(CardStorage.cardsOnFieldList[i].type != CardType.W)
                cardsLeft++;
        }
        // The count of non-wild cards left sets the stars: 0 left gives 3, 1 or 2 give 2, 3 or 4
        // give 1, and 5 or more give 0. For example, 3 cards left earns 1 star.
        maxStar = (cardsLeft <= 0) ? 3 :
            (cardsLeft <= 2) ? 2 :
            (cardsLeft <= 4) ? 1 : 0;

        if (maxStar > 0)
        {
            quality.text = Localizator.fGetText("finish_txt_level_quality_" + maxStar.ToString()) + "!";
        }
        else
        {
            quality.text = string.Empty;
        }
        fSaveLevels();
        fSaveShop();

        ProfilerSaver.fSaveHeroes();
        ProfilerSaver.fSaveFile();
    }
    void fAddStars()
    {
        if (maxStar > 0)
        {
            quality.text = Localizator.fGetText("finish_txt_level_quality_" + maxStar.ToString()) + "!";
            AudioManager.fPlaySound(AudioKey.sound39);
        }
        else
        {
            quality.text = string.Empty;
            AudioManager.fPlaySound(AudioKey.sound40);
        }
    }
    void fSaveLevels()
    {
        // Only a better result replaces the stored stars, while fOpenNextLevel is called whatever
        // the score.
        if (maxStar > Game.levelStars[Game.packSelect, Game.levelSelect])
            Game.levelStars[Game.packSelect, Game.levelSelect] = maxStar;
        GameSystems.fOpenNextLevel(Game.packSelect, Game.levelSelect);

        ProfilerSaver.fSaveLevels();
        ProfilerSaver.fSaveWilds();
    }
    void fUpdateFields()
    {
        finishWindow.SetActive(true);

        TrophiesController.fAddCombo(Bonus.gate.maxCombo);

        time.text = TheTime.fGetTime(endTime - startTime);
        maxCombo.text = Bonus.gate.maxCombo + string.Empty;
        money.text = Money.gate.money + string.Empty;
        getMoney.text = Money.gate.moneyWithBonus + string.Empty;
        allMoney.text = Game.money + string.Empty;

        // The key is built from the pack's world number plus one, so world 0 reads
        // map_txt_pack01_name.
        world.text = Localizator.fGetText("map_txt_pack0" + (GameSystems.fConvertPackToWorld(Game.packSelect) + 1) + "_name");
        level.text = Localizator.fGetRegexText("finish_txt_header", "%s", Game.currentLevel + string.Empty);
    }
    void fSaveShop()
    {
        // moneyWithBonus, not the raw money, is what gets added to the saved total.
        Game.money += Money.gate.moneyWithBonus;
        ProfilerSaver.fSaveShop();
    }
    IEnumerator fShowStars()
    {
        // Shows one star every starTimeout seconds until maxStar are visible; currentStar starts
        // at 0 and is not reset.
        while(currentStar < maxStar)
        {
            yield return new WaitForSeconds(starTimeout);
            try
            {
                stars[currentStar++].SetActive(true);
            }
            catch { }
        }
    }

    public void fToMap()
    {
        SceneManager.fLoadScene((GameSystems.fDialogueTime()) ? Scenes.dialogue : Scenes.map);
    }
    /// <summary>
    /// Checks in order: a due dialogue, a hidden level, and the end of the pack, which loads the
    /// map and moves to the next pack when allowed. Otherwise it may advance the level, then loads
    /// a hidden level, a minigame or the level scene.
    /// </summary>
    public void fNextLevel()
    {
        if(GameSystems.fDialogueTime())
        {
            SceneManager.fLoadScene(Scenes.dialogue);
            return;
        }
        if(GameSystems.fHiddenTime())
        {
            SceneManager.fLoadScene(Scenes.hidden);
            return;
        }
        if(GameSystems.fIsLastLevelInPack())
        {
            SceneManager.fLoadScene(Scenes.map);
            if(GameSystems.fCanOpenNextWorld())
                Game.packSelect++;

            return;
        }
        int[] nextLevel = GameSystems.fGetNextLevel(Game.packSelect, Game.levelSelect);
        
        // The level advances only if this run earned a star or the next level is already open;
        // otherwise the level index is left unchanged before the scene loads.
        if (maxStar > 0 || Game.levelOpen[nextLevel[0], nextLevel[1]])
        {
            GameSystems.fIncrementLevel();
        }

        if(GameSystems.fHiddenTime())
        {
            SceneManager.fLoadScene(Scenes.hidden);
            return;
        }
        if (GameSystems.fMinigameTime())
        {
            SceneManager.fLoadScene(Scenes.minigame);
            return;
        }
        SceneManager.fLoadScene(Scenes.level);
    }
}
