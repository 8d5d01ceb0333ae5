/*
 * Runs the hidden-object scene for background fGetCurrentBack(). It picks localized texts by a
 * two-digit index and enables the matching panel and page. Start shows the goal text and locks
 * input for 1 s; the first key after that hides it, shows the GUI and starts the hint meter.
 * HiddenObjects register through fAdd and report through fDone. Once all have reported, the ending
 * text plays, and a key or a 10 s timer calls fFinish. fFinish then marks the scene done, saves,
 * and loads a dialogue or the level. fHint lights the first unfound object when the meter is full.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HiddenController : MonoBehaviour
{

    public static HiddenController gate;
    public LoadingScreen LS;
    public GameObject panel_small;
    public GameObject panel_large;
    public GameObject[] pages;
    public HiddenPage HP;
    public List<HiddenObject> HOs = new List<HiddenObject>();
    public TextMeshProUGUI textTarget;
    public TextMeshProUGUI textCounter;
    public TextMeshProUGUI textDescriptionTarget;
    /// <summary>
    /// Used only in the counter text; completion is measured against the number of registered
    /// objects.
    /// </summary>
    public int targetCount;
    public int done;
    public Animator animator;
    public float time;
    public GameObject menuWindow;
    public GameObject toMapWindow;
    public GameObject restartWindow;
    public GameObject options;
    public Image hintProgressSmall, hintProgressLarge;
    public GameObject parctileSmallEnable, parctileLargeEnable;
    public GameObject parctileSmallLoad, parctileLargeLoad;
    public bool finish;
    /// <summary>
    /// veiw becomes true when the goal text is hidden; hint is true while the meter is refilling
    /// rather than draining.
    /// </summary>
    bool lockScreen, hint, veiw;
    string curentIndex = string.Empty;
    float hintFillRate = 0.028f;

    private void Awake()
    {
        gate = this;
        finish = false;
        done = 0;
        if (GameSystems.fGetCurrentBack() + 1 <= 9)
        {
            // Backgrounds are numbered from 1 with two digits; for example, back 0 gives "01" and
            // back 9 gives "10".
            curentIndex = "0" + (GameSystems.fGetCurrentBack() + 1).ToString();
        }
        else
        {
            curentIndex = (GameSystems.fGetCurrentBack() + 1).ToString();
        }
            textTarget.text = Localizator.fGetText("hidden_scene_txt_description_goal_" + curentIndex);
        textCounter.text = Localizator.fGetText("hidden_scene_txt_counter") + " " + (targetCount - done).ToString();
        textDescriptionTarget.text = Localizator.fGetText("hidden_scene_txt_goal_" + curentIndex);
        // These backgrounds use the small panel, and the rest use the large one.
        if (GameSystems.fGetCurrentBack() == 1 || GameSystems.fGetCurrentBack() == 2 || GameSystems.fGetCurrentBack() == 4 || GameSystems.fGetCurrentBack() == 6 || GameSystems.fGetCurrentBack() == 7 || GameSystems.fGetCurrentBack() == 8)
        {
            panel_small.SetActive(true);
            panel_large.SetActive(false);
        }
        else
        {
            panel_large.SetActive(true);
            panel_small.SetActive(false);
        }
        pages[GameSystems.fGetCurrentBack()].SetActive(true);
    }
    private void Start()
    {
        veiw = false;
        animator.Play("Veiw_target_text");
        StartCoroutine(fLockScreen(1f));
    }
    IEnumerator fLockScreen(float timeout)
    {
        lockScreen = true;
        yield return new WaitForSeconds(timeout);
        lockScreen = false;
    }
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            fMenu(!menuWindow.activeInHierarchy);
        }
        if (!veiw && !lockScreen && Input.anyKeyDown)
        {
            CancelInvoke();
            fHideTargetText();
        }
        // fFinish disables this component, so this branch fires only once.
        if (finish && Input.anyKeyDown)
        {
            fFinish();
        }
        if (finish)
        {
            return;
        }
        // After a hint is used, the meter drains 20 times faster than it refills; with hintFillRate
        // 0.028, a drain takes about 1.8 s and a refill about 36 s.
        if (!hint && (hintProgressSmall.fillAmount > 0|| hintProgressLarge.fillAmount > 0))
        {
            hintProgressSmall.fillAmount -= Time.deltaTime * hintFillRate*20;
            hintProgressLarge.fillAmount -= Time.deltaTime * hintFillRate*20;
        }
        else
        if(veiw)
        {
            hint = true;
            hintProgressSmall.fillAmount += Time.deltaTime * hintFillRate;
            hintProgressLarge.fillAmount += Time.deltaTime * hintFillRate;
        }
        // Full is judged on the large meter alone; disabling the component stops Update until
        // fHint enables it again.
        if (hintProgressLarge.fillAmount >= 1)
        {
            AudioManager.fPlaySound(AudioKey.sound35);
            parctileSmallLoad.SetActive(false); 
            parctileLargeLoad.SetActive(false);
            parctileSmallEnable.SetActive(true);
            parctileLargeEnable.SetActive(true);
            this.enabled = false; //отключаем контроллер
        }
    }
    void fHideTargetText()
    {
        veiw = true;
        animator.Play("Hide_target_text");
        HP.fVeiwGUI();
    }
    public void fHint()
    {
        // A hint needs a full meter; when every object is found, nothing happens and the meter
        // stays full.
        if (hintProgressLarge.fillAmount < 1)
        {
            return;
        }
        AudioManager.fPlaySound(AudioKey.sound15);
        foreach (HiddenObject obj in HOs)
        { 
            // Objects are checked in registration order, so the earliest registered unfound object
            // is lit.
            if (!obj.founded)
            {
                obj.fLight();
                hint = false;
                parctileSmallLoad.SetActive(true);
                parctileLargeLoad.SetActive(true);
                parctileSmallEnable.SetActive(false);
                parctileLargeEnable.SetActive(false);
                this.enabled = true;
                return;
            }
        }
    }
    #region HiddenObject
    public void fAdd(HiddenObject ho)
    {
        HOs.Add(ho);
    }
    public void fDone()
    {
        done += 1;
        textCounter.text = Localizator.fGetText("hidden_scene_txt_counter")+" " +(targetCount-done).ToString();
        // done is clamped to the registered count, so extra reports cannot push the counter below
        // the final value.
        if(done >= HOs.Count)
        {
            AudioManager.fPlaySound(AudioKey.sound49);
            done = HOs.Count;
            finish = true;
            textDescriptionTarget.text = Localizator.fGetText("hidden_scene_txt_goal_" + curentIndex + "_end");
            HP.fHideGUIFinish();
            // Backgrounds 3 and 8 have their own clips; fFinish plays the matching hide clip.
            if(GameSystems.fGetCurrentBack()==3)
            {
                animator.Play("Veiw_target_text_knight");
            }
            else
            if(GameSystems.fGetCurrentBack() == 8)
            {
                animator.Play("Veiw_target_text_dwarf");
            }
            else
            { 
            animator.Play("Veiw_target_text");
            }
            Invoke("fFinish", 10);
        }
    }
    #endregion
    #region Menu
    public void fMenu(bool value)
    {
        if (value)
        {
            AudioManager.fPlaySound(AudioKey.sound1);
        }
        menuWindow.SetActive(value);
    }
    public void fOption()
    {
        options.SetActive(true);
    }
    public void fRestart()
    {
        SceneManager.fLoadScene(Scenes.hidden);
    }

    public void fToMap()
    {
        SceneManager.fLoadScene(Scenes.map);
    }

    public void fToMapWindow(bool value)
    {
        toMapWindow.SetActive(value);
    }

    public void fRestartWindow(bool value)
    {
        restartWindow.SetActive(value);
    }
    #endregion
    #region Finish
    public void fFinish()
    {
        this.enabled = false;
        if (GameSystems.fGetCurrentBack() == 3)
        {
            animator.Play("Hide_target_text_knight");
        }
        else
        if (GameSystems.fGetCurrentBack() == 8)
        {
            animator.Play("Hide_target_text_dwarf");
        }
        else
        {
            animator.Play("Hide_target_text");
        }
        // The 2 s delay lets the hide clip play before the scene is recorded and replaced.
        Invoke("Finish", 2);
    }
    void Finish()
    {
        Game.hidden[GameSystems.fGetCurrentBack()] = true;
        ProfilerSaver.fSaveHidden();
        ProfilerSaver.fSaveFile();
        // Either dialogue check leads to the dialogue scene; otherwise play returns to the level.
        if (GameSystems.fDialogueTime() || GameSystems.fDialogueTimeLvl())
        {
            LS.fLoad(Scenes.dialogue);
        }
        else
        {
            LS.fLoad(Scenes.level);
        }
    }
    #endregion
}
