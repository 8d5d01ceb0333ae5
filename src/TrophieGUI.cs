using TMPro;
using UnityEngine;
using UnityEngine.UI;



public class TrophieGUI : MonoBehaviour
{
    public GameObject trophie;
    public GameObject trophieWindow;
    public Image trophieImage;
    public TextMeshProUGUI name;
    public TextMeshProUGUI discription;
    public TextMeshProUGUI reward;
    public Finish FINISH;

    public void fNextTrophie()
    {
        fCheck();
        trophieWindow.SetActive(false);
    }
    public void fShowWindow()
    {
        trophie.SetActive(false);
        trophieWindow.SetActive(true);
    }
    /// <summary>
    /// Shows only the first earned trophy not yet shown. fNextTrophie calls back here after its
    /// window closes, so earned trophies appear one at a time. When none remain, both panels are
    /// hidden and FINISH runs; with trophies off none is shown and FINISH runs at once.
    /// </summary>
    public void fCheck()
    {
        for (int i = 0; Status.useTrophies && i < TrophiesController.trophies.Length; i++)
        {
            if (TrophiesController.fTrophieDone(i))
            {
                if (!TrophiesController.trophies[i].showed)
                {
                    fSetTrophie(i);
                    trophie.SetActive(true);
                    AudioManager.fPlaySound(AudioKey.sound47);
                    return;
                }
            }
        }

        trophie.SetActive(false);
        trophieWindow.SetActive(false);
        if (FINISH != null)
            FINISH.fFinish();
    }
    void fSetTrophie(int i)
    {
        if (TrophiesController.trophies[i].sprite != null)
        {
            trophieImage.sprite = TrophiesController.trophies[i].sprite;
        }

        name.text = TrophiesController.trophies[i].name;
        discription.text = TrophiesController.trophies[i].description;
        reward.text = TrophiesController.trophies[i].rewardText;

        // Setting showed before saving means this loop never offers the trophy or pays its reward
        // again.
        TrophiesController.trophies[i].showed = true;

        Game.money += TrophiesController.trophies[i].reward;

        ProfilerSaver.fSaveShop();
        ProfilerSaver.fSaveTrophies();
        ProfilerSaver.fSaveFile();
    }
}
