/*
 * Finds the intro entry whose level equals the current level and plays it only the first time that
 * hero is met, keeping the cards hidden until it ends. Start marks the hero open, fills each
 * page's text with the profile value, and shows the first page. Each page then sets its text and
 * animation, can arm an auto-advance, and blocks clicks for its lock time. When the pages run out,
 * the cards appear, LevelLoader starts the level, and the heroes are saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Plays the intro scene on the level where a hero is first met. Each click once the page's lock
/// time has passed, or the autoClick timer, moves to the next page, and the level starts once the
/// pages run out.
/// </summary>
public class Heroes_Controller : MonoBehaviour
{
    public static Heroes_Controller gate;
    public LevelLoader LL;
    public GameObject cards;
    public GameObject[] heroes;
    public Heroes_Data[] data;
    public Animator anim;

    /// <summary>
    /// -999 means no intro belongs to this level. If several entries share the level, the last one
    /// wins.
    /// </summary>
    int index = -999;
    bool itemActive, itemOpen, lockScreen;
    public int page;
    bool isFinish;

    private void Awake()
    {
        gate = this;

        for(int i = 0; i < data.Length; i++)
        {
            if(Game.currentLevel == data[i].level)
            {
                index = i;
            }
        }
        if(index < 0)
        {
            cards.SetActive(true);
        }
        else
        {
            cards.SetActive(false);
        }
    }

    private void Start()
    {
        if(index < 0)
        {
            cards.SetActive(true);
            enabled = false;
            return;
        }
        // A hero already met skips the intro and shows the cards at once; disabling the component
        // stops Update from reading clicks.
        if (Game.heroOpen[index])
        {
            cards.SetActive(true);
            enabled = false;
            return;
        }

        data[index].fPrepare();
        heroes[index].SetActive(true);
        // The hero is marked met before the intro plays, and the heroes are saved in fFinish.
        Game.heroOpen[index] = true;
        anim.runtimeAnimatorController = data[index].controller;
        fNextPage();
    }

    private void Update()
    {
        if (!isFinish && Input.GetMouseButtonDown(0) && !lockScreen)
        {
            // Cancels a pending auto-advance so a click and the timer don't both turn the same page.
            CancelInvoke();
            fNextPage();
        }
    }

    void fNextPage()
    {
        if (page < data[index].pages.Length)
        {
            if(data[index].pages[page].text.Length > 0)
            {
                data[index].pages[page].windowText.SetText(data[index].pages[page].text);
            }
            if(data[index].pages[page].animation.Length  > 0)
            {
                anim.Play(data[index].pages[page].animation);
            }
            if(data[index].pages[page].autoClick > 0)
            {
                Invoke("fNextPage", data[index].pages[page].autoClick);
            }
            // Restarting the lock stops any lock coroutine still running from the previous page.
            StopAllCoroutines();
            StartCoroutine(fLockScreen(data[index].pages[page].lockScreen));

            // The sound plays when the last page is shown.
            if(page == data[index].pages.Length-1)
                AudioManager.fPlaySound(AudioKey.sound16);

            page++;
        }
        else
        {
            fFinish();
        }
    }

    IEnumerator fLockScreen(float timeout)
    {
        // While lockScreen is true, Update ignores clicks, but an armed auto-advance still fires.
        lockScreen = true;
        yield return new WaitForSeconds(timeout);
        lockScreen = false;
    }

    public void fClick(string signature)
    {
    }

    void fFinish()
    {
        // Guards against finishing twice, for example when a click and the timer both reach the
        // end.
        if (isFinish)
            return;

        CancelInvoke();
        isFinish = true;
        cards.SetActive(true);
        LL.fStartAfterAnimation();

        ProfilerSaver.fSaveHeroes();
        ProfilerSaver.fSaveFile();
    }

    private void OnApplicationQuit()
    {
    }
}

[System.Serializable]
public class Heroes_Data
{
    public int level;
    public RuntimeAnimatorController controller;
    public Heroes_Pages[] pages;

    public void fPrepare()
    {
        for (int i = 0; i < pages.Length; i++)
        {
            if(pages[i].key.Length > 0)
            {
                // The key's %s is replaced by a space followed by ProfilerData.selectProfile.
                pages[i].text = Localizator.fGetRegexText(pages[i].key, "%s", " " + ProfilerData.selectProfile);
            }
            else
            {
                pages[i].text = string.Empty;
            }
        }
    }
}

[System.Serializable]
public class Heroes_Pages
{
    public string key;
    public string animation;
    [HideInInspector]
    public string text;
    public TextMeshProUGUI windowText;
    /// <summary>
    /// Seconds before the page turns by itself; 0 or less means the page waits for a click.
    /// </summary>
    public float autoClick;
    /// <summary>
    /// Seconds after the page appears during which clicks are ignored.
    /// </summary>
    public float lockScreen;
}
