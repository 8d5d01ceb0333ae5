/*
 * Checks after clicks whether the level has ended or is stuck. One second after the last left
 * click, it ends the game if the field is empty; otherwise it shows the end button only when the
 * deck is empty and no open card can be played. After EndGame, further clicks and checks do
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Validator : MonoBehaviour {

    public static  Validator gate;
    public Finish FINISH;
    public TrophieGUI trophieGUI;
    public GameObject buttonEnd;

    bool finish;
    void Awake()
    {
        gate = this;
    }

    void Start () {
        
	}
	
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            if (finish) return;
            // CancelInvoke drops any pending check, so a run of clicks leads to a single check one
            // second after the last one.
            CancelInvoke();
            Invoke("fValidate", 1);
        }
    }

    public void EndGame()
    {
        CancelInvoke();
        fLogValidationResult("Finish");
        finish = true;
        TrophiesController.fCheckStaticTrophies();
        trophieGUI.fCheck();
    }

    public void fValidate()
    {
        if (finish) return;
        if (CardStorage.cardsOnFieldList.Count < 1)
        {
            EndGame();
        }
        else
        {
            // While cards remain in the deck, the end button stays hidden.
            if (CardStorage.cardsInDeckList.Count > 0)
            {
                buttonEnd.SetActive(false);
                return;
            }

            if (fHasStep() == false)
            {
                buttonEnd.SetActive(true);
            }
            else
                buttonEnd.SetActive(false);
        }

    }

    void fLogValidationResult(string result)
    {
        Logger.fAddLog(Logs.validationResult, result);
    }

    /// <summary>
    /// Returns true as soon as one unlocked card that is not type C has a value that
    /// LevelCash.fValueCorrect accepts; an empty field, or a field with only C cards, gives false.
    /// </summary>
    bool fHasStep()
    {
        List<int> openCardsValueList = new List<int>();
        foreach (CardData cd in CardStorage.cardsOnFieldList)
        {
            if (cd.unlocked && cd.type != CardType.C)
            {
               openCardsValueList.Add(cd.value);
            }
        }
        foreach (int value in openCardsValueList)
        {
            if (LevelCash.fValueCorrect(value))
            {
                return true;
            }
        }
        return false;
    }

   
}
