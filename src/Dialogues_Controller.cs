/*
 * Plays a dialogue scene chosen by matching Game.currentLevel to a Dialogues_Data pack. Start
 * marks the dialogue, and for some entries a bean, as seen and saves, then shows the first page.
 * Each page sets text and an animation, may schedule its own advance, and locks key input for a
 * while. Keys or timers call fNextPage until it runs past the last page and fFinish loads the next
 * scene. That next scene is the hidden scene, the level for certain levels, or the map, with the
 * pack advancing on every eighth level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using System;
#region Dialogues_Controller

public class Dialogues_Controller : MonoBehaviour
{
    public LoadingScreen LS;
    public Image background;
    public Dialogues_Data[] data;
    public Animator anim;
    public int page;
    bool itemActive, itemOpen, lockScreen;
    /// <summary>
    /// Position of the selected entry in data; it stays 0 when no pack matches.
    /// </summary>
    int index;
    #region system

    private void Start()
    {
        for (int i = 0; i < data.Length; i++)
        {
            if(Game.currentLevel == data[i].pack)
            {
                // The scan does not stop at the first match, so the last matching entry wins.
                index = i;
            }
        }
        data[index].fPrepare();
        anim.runtimeAnimatorController = data[index].controller;
        background.sprite = data[index].background;
        if (data[index].bean != null)
        {
            data[index].bean.SetActive(true);
        }
        Game.dialogues[GameSystems.fGetDialog()] = true;
        // Only these even entries open a bean for the selected pack's world; beans are saved
        // before dialogues, then the file is written.
        if (index == 2 || index == 4 || index == 6 || index == 8|| index == 10)
        {
            Game.beansOpen[GameSystems.fConvertPackToWorld(Game.packSelect)] = true;
            ProfilerSaver.fSaveBeans();
        }
        ProfilerSaver.fSaveDialogues();
        ProfilerSaver.fSaveFile();
        if (index == 3)
        {
            AudioManager.fPlaySound(AudioKey.sound17);
        }
        fNextPage();
    }
    void Update()
    {
        // Once the scene has finished, input is ignored for good; a key on the last page finishes
        // it, as its auto-click does.
        if (page > data[index].pages.Length)
        {
            this.enabled = false;
            return;
        }
        // A page's lock timeout holds off key presses.
        if (Input.anyKeyDown && !lockScreen)
        {
            CancelInvoke();
            fNextPage();
        }
    }
    #endregion
    /// <summary>
    /// page counts pages already shown: after page k is displayed it becomes k + 1. A call when
    /// page equals the page count pushes it one past and finishes, which Update then detects and
    /// uses to disable itself.
    /// </summary>
    void fNextPage() // переключает страницы
    {
        if (page < data[index].pages.Length)
        {
            if (index % 2 == 0 && page == 0 && index != 0)
            {
                AudioManager.fPlaySound(AudioKey.sound50);
            }
            if (index % 2 == 0 && page == 1 && index != 0)
            {
                AudioManager.fPlaySound(AudioKey.sound51);
            }
            if (data[index].pages[page].text.Length > 0)
            {
                data[index].pages[page].windowText.SetText(data[index].pages[page].text);
            }
            if (data[index].pages[page].animation.Length > 0)
            {
                anim.Play(data[index].pages[page].animation);
            }
            if (data[index].pages[page].autoClick > 0)
            {
                Invoke("fNextPage", data[index].pages[page].autoClick);
            }
            // Stopping the previous page's lock coroutine keeps its timer from lifting the new
            // page's lock early.
            StopAllCoroutines();
            StartCoroutine(fLockScreen(data[index].pages[page].lockScreen));
            page++;
        }
        else
        {
            page++;
            fFinish();
        }
    }
    IEnumerator fLockScreen(float timeout)
    {
        lockScreen = true;
        yield return new WaitForSeconds(timeout);
        lockScreen = false;
    }
    public void fClick(string signature)
    {
    }
    public void fSkip()
    {
        AudioManager.fPlaySound(AudioKey.sound1);
        // Jumping to the last page still displays it, and the next call to fNextPage finishes the
        // scene; a page timer already pending is cancelled so that it does not finish it too.
        CancelInvoke();
        page = data[index].pages.Length - 1;
        fNextPage();
    }
    void fFinish()
    {
        if (GameSystems.fHiddenTime())
        {
            LS.fLoad(Scenes.hidden);
        }
        else
        if (Game.currentLevel == 1 || Game.currentLevel == 33 || Game.currentLevel == 65 || Game.currentLevel == 97 || Game.currentLevel == 129)
        {
            // These levels are 32 apart and go straight to the level scene without a map visit.
            LS.fLoad(Scenes.level);
        }
        else
        { if (Game.currentLevel % 8 == 0)
            {
                // On each eighth level, the next pack is selected if one exists and
                // fCanOpenNextWorld allows it, and levelSelect is reset either way; on the last
                // pack the selection is clamped to it.
                if (Game.packSelect + 1 <= Game.packAmount - 1)
                {
                    if (GameSystems.fCanOpenNextWorld())
                    {
                        Game.packSelect += 1;
                    }
                    Game.levelSelect = 0;
                }
                else
                {
                    Game.packSelect = Game.packAmount - 1;
                }
            }
            SceneManager.fLoadScene(Scenes.map);
        }
    }
    void OnApplicationQuit()
    {
    }
}
#endregion
#region Dialogues

[Serializable]
public class Dialogues_Data
{
    public string key;
    public int pack;
    public RuntimeAnimatorController controller;
    public Sprite background;
    public GameObject bean;
    public Dialogues_Pages[] pages;
    public void fPrepare()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i].key.Length > 0)
            {
                // Page text is localized with "%s" replaced by a space plus the selected profile.
                // A page with an empty key gets empty text, so fNextPage leaves that window's text
                // unchanged.
                pages[i].text = Localizator.fGetRegexText(pages[i].key, "%s", " " + ProfilerData.selectProfile);
            }
            else
            {
                pages[i].text = string.Empty;
            }
        }
    }
}
[Serializable]
public class Dialogues_Pages
{
    public string key;
    public string animation;
    [HideInInspector]
    public string text;
    public TextMeshProUGUI windowText;
    /// <summary>
    /// Seconds before the page advances by itself; 0 or less means it waits for a key.
    /// </summary>
    public float autoClick;
    /// <summary>
    /// Seconds during which key presses are ignored after the page appears.
    /// </summary>
    public float lockScreen;
}
#endregion
