/*
 * Binds the options window's controls to Options and LevelCash. fSetActive copies the stored
 * values into the sliders and toggles when the window opens, and saves the options and the file
 * when it closes. Enabling and disabling this component sets and clears State.anyWindowsActive,
 * which MainMenu checks. face and back act as one-of-many selectors with one object shown at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options_GUI : MonoBehaviour
{
    public GameObject curentWindow;

    public GameObject optionsWindow;

    public GameObject authors;

    public GameObject[] face;
    public GameObject[] back;

    public Toggle gameCursor;

    public Toggle fullScreen;

    public Toggle help;

    public Slider musicVolume;

    public Slider soundVolume;

    public Slider dropChance;

    void OnEnable()
    {
        State.anyWindowsActive = true;
        fReset();
    }

    void OnDisable()
    {
        State.anyWindowsActive = false;
    }

    public void fSetActive(bool active)
    {
        curentWindow.SetActive(active);

        if (active)
        {
            // Setting slider values and toggle states can fire their change handlers, which write
            // the same values back and may play the click sound.
            musicVolume.value = Options.musicVolume;
            soundVolume.value = Options.soundVolume;
            dropChance.value = LevelCash.chanceGetNeededCard;
            gameCursor.isOn = Options.gameCursor;
            fullScreen.isOn = Screen.fullScreen;
            help.isOn = Options.help;


            // faceSelected is stored as index × 4 (see fSetFace), so dividing by 4 gets the
            // selector back: face 2 is stored as 8.
            face[Options.faceSelected / 4].SetActive(true);
            back[Options.backSelected].SetActive(true);
        }
        else
        {
            ProfilerSaver.fSaveOptions();
            ProfilerSaver.fSaveFile();

            if (SceneManager.fActiveSceneIs(Scenes.level))
            {
                CardStorage.fResetSprites();
            }
        }
    }

    public void fAuthors(bool value)
    {
        authors.SetActive(value);

        optionsWindow.SetActive(!value);
    }

    public void fMusicSlider(float volume)
    {
        Options.musicVolume = volume;
    }

    public void fSoundSlider(float volume)
    {
        Options.soundVolume = volume;
        AudioManager.fPlaySound(AudioKey.sound2);
        AudioManager.gate.fRefresh();
    }

    public void fChanceSlider(float chance)
    {
        // The float is truncated: 37.8 becomes 37.
        LevelCash.chanceGetNeededCard = (int)chance;
    }

    public void fSetFullScreen(bool mode)
    {
        AudioManager.fPlaySound(AudioKey.sound1);
        Options.fSetFullScreen(mode);
    }

    public void fSetGameCursor(bool mode)
    {
        AudioManager.fPlaySound(AudioKey.sound1);
        Options.gameCursor = mode;
        Options.fSetCursor();
    }

    public void fSetHelp(bool mode)
    {
        AudioManager.fPlaySound(AudioKey.sound1);
        Options.help = mode;
    }

    /// <summary>
    /// Turns every selector off, then shows the ones for the saved face and back. Runs from
    /// OnEnable.
    /// </summary>
    public void fReset()
    {    
        for (int a = 0; a < face.Length; a++)
        {
            face[a].SetActive(false);
        }
        for (int a = 0; a < back.Length; a++)
        {
            back[a].SetActive(false);
        }

        face[Options.faceSelected / 4].SetActive(true);
        back[Options.backSelected].SetActive(true);
    }
    public void fSetFace(int numb)
    {
        AudioManager.fPlaySound(AudioKey.sound1);
        for (int a = 0; a < face.Length; a++)
        {
            face[a].SetActive(false);
        }

        face[numb].SetActive(true);

        Options.faceSelected = numb * 4;
    }

    public void fSetBack(int numb)
    {
        AudioManager.fPlaySound(AudioKey.sound1);

        for (int a = 0; a < back.Length; a++)
        {
            back[a].SetActive(false);
        }

        back[numb].SetActive(true);

        Options.backSelected = numb;
    }

    // Update is called once per frame

    void Update()
    {
    }
}
