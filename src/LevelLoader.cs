/*
 * Builds a card level when its scene starts. Awake resets the static flags, reads the level's XML,
 * lays out the stock deck and the wild cards, and then creates the field cards from the XML. After
 * that, fGTSCards sends the field cards out layer by layer and finally calls fLoaded, which marks
 * the level playable and starts the tutorial check. The XmlDocument in doc is shared by the
 * loading, deck and field steps, so it must be loaded first. Other scripts read the static flags;
 * for example, S_ObjectCard ignores clicks until loaded is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class LevelLoader : MonoBehaviour {
    /// <summary>
    /// Static, so it outlives a scene reload; Awake resets it, and it becomes true only in fLoaded.
    /// </summary>
    public static bool loaded = false;
    public static bool finish;
    /// <summary>
    /// Highest card layer that fGTSCards walks; layers 0 through this value inclusive are sent out.
    /// </summary>
    public static int maxLayer;
    public static int cardsOnFieldListCount;
    public TextMeshProUGUI levelLabel;
    public CardCreator CC;
    public TutorialController TC;
    public Vector3 startDeckPosition, endDeckPosition;
    public Heroes_Controller HC;
    /// <summary>
    /// Offset between stacked deck cards, rewritten by each fSpawnCardDeck call and reused by
    /// fRecasteCardDeck.
    /// </summary>
    Vector3 deckStep;   
    public Vector3 offSetDeckStep;
    /// <summary>
    /// Level XML loaded by fLoadLevelByWay; its root element carries the cardsInStock attribute,
    /// and each of its child nodes is one field card.
    /// </summary>
    XmlDocument doc;

    private void Awake()
    {

        // Static fields keep their values across scene loads, so they are cleared before the new
        // level fills them.
        loaded = false;
        finish = false;
        cardsOnFieldListCount = 0;
        State.anyWindowsActive = false;
        CardStorage.fPrepareList();
        // The order matters: the XML must be loaded before the deck and field cards read it, and
        // the field cards come last because fSpawnCard may start the send-out coroutine.
        fLoadLevelByWay(Game.levelWay);
        fSpawnCardDeck();
        fSpawnWild();
        // Levels are numbered from 1, hence the minus one; a table entry of 5 gives a chance value
        // of 50.
        LevelCash.chanceGetNeededCard = Game.levelsChanceGetNeededCard[Game.currentLevel - 1] * 10;
        fSpawnCard();
        levelLabel.SetText(Localizator.fGetRegexText("goal_txt_header", "%s", Convert.ToString(Game.currentLevel)));

        // Worlds 0 to 4 each have their own replaying sound; any other world plays none.
        switch (GameSystems.fConvertPackToWorld(Game.packSelect))
        {
            case 0:
                AudioManager.gate.fPlaySoundReplay(AudioKey.sound4);
                break;
            case 1:
                AudioManager.gate.fPlaySoundReplay(AudioKey.sound5);
                break;
            case 2:
                AudioManager.gate.fPlaySoundReplay(AudioKey.sound6);
                break;
            case 3:
                AudioManager.gate.fPlaySoundReplay(AudioKey.sound7);
                break;
            case 4:
                AudioManager.gate.fPlaySoundReplay(AudioKey.sound8);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// When a Levels folder exists inside the Resources folder beside the data folder, the level is
    /// read from disk as path plus .xml under that Resources folder; otherwise the same path is
    /// loaded as a TextAsset through Resources.Load.
    /// </summary>
    void fLoadLevelByWay(string path)
    {
        doc = new XmlDocument();
        string dataPath = Application.dataPath + "/../Resources";
        if (Directory.Exists(dataPath + "/Levels"))
        {
            doc.Load(dataPath + "/" + path + ".xml");
        }
        else
        {
            TextAsset TA = (TextAsset)Resources.Load(path);
            doc.LoadXml(TA.text);
        }
    }

    public void fSpawnCard()
    {
        // Every child node of the root becomes one field card, and the counter grows by one per
        // node.
        XmlNodeList cardNodes = doc.FirstChild.ChildNodes;
        foreach (XmlNode cardNode in cardNodes)
        {
            cardsOnFieldListCount++;
            CC.fCreateFromXml(cardNode, false);
        }
        bool heroFound = false;
        int heroIndex = -999;

        // The loop does not stop at the first match, so when several heroes share the current
        // level the last one wins.
        for (int i = 0; i < HC.data.Length; i++)
        {
            if (Game.currentLevel == HC.data[i].level)
            {
                heroFound = true;
                heroIndex = i;
            }
        }

        // When this level has a hero that is not yet open, the send-out is not started here;
        // fStartAfterAnimation starts it instead. Levels without a hero start it at once.
        if (heroFound && heroIndex >= 0)
        {
            if (Game.heroOpen[heroIndex])
            {
                StartCoroutine(fGTSCards());
            }
        }
        else
        {
            StartCoroutine(fGTSCards());
        }
    }

    /// <summary>
    /// The stock is built in two calls: first all but the last card, inactive, then the last card,
    /// active. With cardsInStock 10, the first call makes cards 0 to 8 with the gap split into 9
    /// parts, and the second makes card 9 with it split into 10.
    /// </summary>
    void fSpawnCardDeck()
    {
        XmlElement setting = (XmlElement)doc.FirstChild;
        int cardsInStock = Convert.ToInt32(setting.GetAttribute("cardsInStock"));
        // This shop purchase adds two cards to the stock.
        if (Game.boughtShopItem[6])
        {
            cardsInStock += 2;
        }
        fSpawnCardDeck(0, cardsInStock - 1, false);
        fSpawnCardDeck(cardsInStock - 1, cardsInStock, true);
    }

    /// <summary>
    /// Creates deck cards for indices min up to but not including max, each at startDeckPosition
    /// plus i times deckStep. The step splits the gap between the absolute start and end
    /// coordinates into max parts. Afterwards fRecasteCardDeck re-lays the whole deck list using
    /// the step from this call.
    /// </summary>
    public void fSpawnCardDeck(int min, int max, bool active)
    {
        deckStep = new Vector3(
                    (Math.Abs(startDeckPosition.x) - Math.Abs(endDeckPosition.x)) / max,
                    (Math.Abs(startDeckPosition.y) - Math.Abs(endDeckPosition.y)) / max,
                    offSetDeckStep.z);
        for (int i = min; i < max; i++)
        {
            deckStep = new Vector3(
                        (Math.Abs(startDeckPosition.x)-Math.Abs(endDeckPosition.x))/max,
                        (Math.Abs(startDeckPosition.y)-Math.Abs(endDeckPosition.y))/max,
                        offSetDeckStep.z - i /10);
            CC.fCreateDeck(startDeckPosition + deckStep * i, active);
        }
        fRecasteCardDeck();
    }

    /// <summary>
    /// Runs once the send-out has finished: only now do clicks on S_ObjectCard count and the card
    /// triggers come on, and the tutorial starts half a second later, called by method name.
    /// </summary>
    void fLoaded()
    {
        loaded = true;
        CardStorage.fEnableTriggers();
        Invoke("fTutorCheck", 0.5f);
        // On level 1 with help turned on, a card is highlighted.
        if (Game.currentLevel == 1 && Options.help && loaded)
        {
            CardStorage.fLightCard();
        }
    }

    void fTutorCheck()
    {
        TC.fStart();
    }

    /// <summary>
    /// Re-positions every card in CardStorage.cardsInDeckList along the current step and one unit
    /// further along -z per index; the card at index 3 goes to startDeckPosition plus (3·step.x,
    /// 3·step.y, -3).
    /// </summary>
    void fRecasteCardDeck()
    {
        for (int i = 0; i < CardStorage.cardsInDeckList.Count; i++)
        {
            CardStorage.cardsInDeckList[i].position = startDeckPosition + new Vector3(deckStep.x, deckStep.y, -1) * i;
        }
    }

    /// <summary>
    /// Creates one wild card per entry in LevelCash.wildValues, passing the entry and its index.
    /// </summary>
    void fSpawnWild()
    {
        for (int i = 0; i < LevelCash.wildValues.Length; i++)
        {
            CC.fCreateWild(LevelCash.wildValues[i], i);
        }
    }
    /// <summary>
    /// Starts the send-out for a level whose hero was not yet open when fSpawnCard ran.
    /// </summary>
    public void fStartAfterAnimation()
    {
        StartCoroutine(fGTSCards());
    }
    /// <summary>
    /// Plays the start sound, then the world's sound once if any field card has type C. It then
    /// calls fGTS on the field cards layer by layer, 0.015 s apart, and calls fLoaded half a second
    /// after the last one. For cards on layers 0, 1, 1 with maxLayer 1, they go out in that order
    /// over 0.045 s, followed by 0.5 s more.
    /// </summary>
    IEnumerator fGTSCards()
    {
        AudioManager.fPlaySound(AudioKey.sound42);
        bool blockSound = false;
        foreach (CardData cd in CardStorage.cardsOnFieldList)
        {
            // blockSound makes the world sound play once, however many type C cards there are.
            if (cd.type == CardType.C && blockSound == false)
            {
                blockSound = true;
                switch (GameSystems.fConvertPackToWorld(Game.packSelect))
                {
                    case 0:
                        AudioManager.fPlaySound(AudioKey.sound21);
                        break;
                    case 1:
                        AudioManager.fPlaySound(AudioKey.sound19);
                        break;
                    case 2:
                        AudioManager.fPlaySound(AudioKey.sound24);
                        break;
                    case 3:
                        AudioManager.fPlaySound(AudioKey.sound28);
                        break;
                    case 4:
                        AudioManager.fPlaySound(AudioKey.sound31);
                        break;
                    default:
                        break;
                }
            }
        }

        for (int i = 0; i <= maxLayer;i++)
        {
            foreach(CardData cd in CardStorage.cardsOnFieldList)
            {
                if (cd.layer == i)
                {
                    cd.CARD_GOAWAY.fGTS();
                    yield return new WaitForSeconds(0.015f);
                }
            }
        }
        yield return new WaitForSeconds(0.5f);
        fLoaded();
    }
}
