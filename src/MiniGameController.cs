/*
 * Runs the user interface around the puzzle minigame; other code reaches it through the static
 * gate. Awake shows the background matching GameSystems.fGetCurrentBack(), and Update toggles the
 * menu on Escape and fills a skip progress bar. The help, help image and menu windows stay closed
 * until PuzzlesController is ready, and opening them clears its drag flag. Once the bar is full,
 * fSkip scores the minigame as solved, saves, and leaves for the dialogue or map scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MiniGameController : MonoBehaviour
{
    public static MiniGameController gate;


    public GameObject windowHelp;
    public GameObject windowMenu;
    public GameObject windowToMap;
    public GameObject windowRestart;
    public GameObject backHelpImage;
    public GameObject imageHelpButton;
    public Image progress;
    public TextMeshProUGUI skip;
    public Color skipColor;

    public GameObject[] backs;

    private bool helpImageActive;

    private void Awake()
    {
        gate = this;

        backs[GameSystems.fGetCurrentBack()].SetActive(true);
    }

    private void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            fMenu(!windowMenu.activeInHierarchy);
        }

        // At 0.017 per second the bar is full after about 59 seconds; the skip label then changes
        // colour, and fSkip starts to act.
        progress.fillAmount += Time.deltaTime * 0.017f;
        if (progress.fillAmount >= 1)
        {
            skip.color = skipColor;
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        // Losing focus opens the menu, subject to the same guards fMenu applies for the Escape
        // key.
        if (!focus)
        {
            fMenu(true);
        }
    }

    public void fHelp(bool value)
    {
        if (!PuzzlesController.gate.ready)
        {
            return;
        }

        // Opening is refused while another window is active, but closing always goes through.
        if(State.anyWindowsActive && value)
        {
            return;
        }

        windowHelp.SetActive(value);
        PuzzlesController.gate.move = false;

    }

    public void fHelpImage()
    {
        if (!PuzzlesController.gate.ready)
        {
            return;
        }

        if (State.anyWindowsActive)
        {
            return;
        }

        // Each call shows or hides the help image and its button together.
        helpImageActive = !helpImageActive;

        backHelpImage.SetActive(helpImageActive);
        imageHelpButton.SetActive(helpImageActive);
        PuzzlesController.gate.move = false;
    }

    public void fMenu(bool value)
    {
        if (!PuzzlesController.gate.ready)
        {
            return;
        }

        if (State.anyWindowsActive && value)
        {
            return;
        }

        windowMenu.SetActive(value);
        PuzzlesController.gate.move = false;
    }

    public void fToMap()
    {
        SceneManager.fLoadScene(Scenes.map);
    }

    public void fRestart()
    {
        SceneManager.fLoadScene(Scenes.minigame);
    }

    public void fShowRestart(bool value)
    {
        windowRestart.SetActive(value);
    }

    public void fShowToMap(bool value)
    {
        windowToMap.SetActive(value);
    }

    public void fSkip()
    {
        // The click sound plays on every press, even before the bar is full.
        AudioManager.fPlaySound(AudioKey.sound1);

        if (progress.fillAmount >= 1)
        {

            // -1 stars marks the level as a finished minigame, the same value
            // PuzzlesController.fValidate writes when the puzzle is actually solved.
            Game.levelStars[Game.packSelect, Game.levelSelect] = -1;
            Game.minigames[GameSystems.fGetCurrentBack()] = true;
            GameSystems.fOpenNextLevel(Game.packSelect, Game.levelSelect);
            ProfilerSaver.fSaveMiniGame();
            ProfilerSaver.fSaveLevels();
            ProfilerSaver.fSaveFile();
            if (GameSystems.fDialogueTime())
            {
                SceneManager.fLoadScene(Scenes.dialogue);
            }
            else
            {
                // Goes to level 0 of the current pack, or of the next pack when the next world can
                // open (the last pack stays as it is), and saves again before returning to the map.
                if (Game.packSelect + 1 <= Game.packAmount - 1)
                {
                    if (GameSystems.fCanOpenNextWorld())
                    {
                        Game.packSelect++;
                    }
                    Game.levelSelect = 0;
                }
                ProfilerSaver.fSaveMiniGame();
                ProfilerSaver.fSaveLevels();
                ProfilerSaver.fSaveFile();
                SceneManager.fLoadScene(Scenes.map);
            }
        }
    }
}
