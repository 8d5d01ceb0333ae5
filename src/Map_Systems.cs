/*
 * Drives the map screen. Awake shows each bean object whose flag in Game.beansOpen is set, and
 * Start shows the money and runs the trophy checks. The button handlers open options, the store or
 * a pack's level panel, ignore input while State.anyWindowsActive is set, and store the chosen
 * pack and level in Game before LoadingBar loads a scene. The scene for a level comes from asking
 * GameSystems, in order, whether a dialogue, hidden or minigame stage is due; otherwise the normal
 * level scene loads.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Map_Systems : MonoBehaviour
{
    public GameObject levelPanel, levelPuzzlePanel, levelLockedWindow, levelLockedOnMapWindow, levelLockedByStarsOnMapWindow;
    public GameObject store;

    public GameObject[] beans;
    public Options_GUI oGUI;
    public BackgroundController BC_Level, BC_Puzzle;
    public TextMeshProUGUI moneyLabel;
    public TrophieGUI trophieGUI;

    public LoadingBar loading;

    private void Awake()
    {
        // beans and Game.beansOpen are read with the same index, so beansOpen must be at least as
        // long as beans.
        for (int i = 0; i < beans.Length; i++)
        {
            beans[i].SetActive(Game.beansOpen[i]);
        }
    }

    private void Start()
    {
        moneyLabel.text = Game.money + string.Empty;
        TrophiesController.fCheckStaticTrophies();
        trophieGUI.fCheck();
    }

    public void fOptions()
    {
        if (State.anyWindowsActive)
        {
            return;
        }

        oGUI.fSetActive(true);
    }

    public void fStore()
    {
        if (State.anyWindowsActive)
        {
            return;
        }

        store.SetActive(true);
    }

    public void fShowLevelPanel(int pack)
    {

        if (State.anyWindowsActive)
        {
            return;
        }

        // If level 0 is closed, the whole pack is locked; the first pack of each world (an index
        // divisible by Game.packsInWorld) shows the stars-lock window instead of the plain one.
        if (!Game.levelOpen[pack, 0])
        {
            AudioManager.fPlaySound(AudioKey.sound52);

            if (pack % Game.packsInWorld == 0)
            {
                levelLockedByStarsOnMapWindow.SetActive(true);
            }
            else
            {
                levelLockedOnMapWindow.SetActive(true);
            }

            return;
        }

        Game.packSelect = pack;
        BC_Level.fSetBackground();
        BC_Puzzle.fSetBackground();

        // Every fourth pack, e.g. packs 3 and 7, opens the puzzle panel instead of the normal
        // level list.
        if ((Game.packSelect + 1) % 4 == 0)
        {
            levelPuzzlePanel.SetActive(true);
        }
        else
        {
            levelPanel.SetActive(true);
        }

        AudioManager.fPlaySound(AudioKey.click);
    }


    public void fLoadLevel(int level)
    {

        // This handler does not check anyWindowsActive; it clears the flag before the scene loads.
        if (!Game.levelOpen[Game.packSelect, level])
        {
            levelLockedWindow.SetActive(true);
            return;
        }

        State.anyWindowsActive = false;
        Game.levelSelect = level;

        if (GameSystems.fDialogueTimeLvl())
        {
            loading.fLoad(Scenes.dialogue);
        }
        else if (GameSystems.fHiddenTime())
        {
            loading.fLoad(Scenes.hidden);
        }
        else
        {
            loading.fLoad(Scenes.level);
        }
    }

    public void fLoadMiniGame(int level)
    {
        if (!Game.levelOpen[Game.packSelect, level])
        {
            levelLockedWindow.SetActive(true);
            return;
        }

        State.anyWindowsActive = false;
        Game.levelSelect = level;
        loading.fLoad(Scenes.minigame);
    }

    public void fToMoainMenu()
    {
        if (State.anyWindowsActive)
        {
            return;
        }

        loading.fLoad(Scenes.mainMenu);
    }

    public void fPlay()
    {

        if (State.anyWindowsActive)
        {
            return;
        }

        // Starts from the furthest open level, returned as a pack and level index pair.
        int[] maxOpenLevel = GameSystems.fGetMaxOpenLevel();

        Game.packSelect = maxOpenLevel[0];
        Game.levelSelect = maxOpenLevel[1];

        // For these pack indexes, when the furthest level is the last in its pack and the current
        // background's minigame is already done, play jumps instead to the first open level with
        // zero stars, scanning packs and then levels in order.
        if (maxOpenLevel[0] == 7 || maxOpenLevel[0] == 15 || maxOpenLevel[0] == 23 || maxOpenLevel[0] == 31 || maxOpenLevel[0] == 39)
        {
            if (maxOpenLevel[1] == Game.levelsInPack - 1 && Game.minigames[GameSystems.fGetCurrentBack()])
            {
                for (int i = 0; i < Game.packAmount; i++)
                {
                    for (int j = 0; j < Game.levelsInPack; j++)
                    {
                        if (Game.levelOpen[i, j] && Game.levelStars[i, j] == 0)
                        {
                            Game.packSelect = i;
                            Game.levelSelect = j;
                            // Pushing both counters to their limits also ends the outer loop after
                            // the break.
                            i = Game.packAmount;
                            j = Game.levelsInPack;
                            break;
                        }
                    }
                }
            }
        }

        if (GameSystems.fDialogueTimeLvl())
        {
            loading.fLoad(Scenes.dialogue);
        }
        else if (GameSystems.fHiddenTime())
        {
            loading.fLoad(Scenes.hidden);
        }
        else if (GameSystems.fMinigameTime() || GameSystems.fMiniGamePack() && Game.levelSelect == Game.levelsInPack-1)
        {
            loading.fLoad(Scenes.minigame);
        }
        else
        {
            loading.fLoad(Scenes.level);
        }
    }
}
