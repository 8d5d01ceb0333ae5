/*
 * Keeps a running combo count and turns long combos into a lasting score multiplier. Each
 * successful play calls fAddCombo. When the count reaches comboMinimum (6), a combo banner appears
 * for 2 s and the last deck card is flagged. fEndCombo converts whatever exceeds the minimum into
 * bonus and resets the count. Every frame, Update slides the progress bar toward combo minus
 * comboMinimum, so the bar only fills once the minimum is passed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Bonus : MonoBehaviour
{
    public TextMeshProUGUI bonusLabel;
    public Slider progressBar;
    public GameObject comboObject;
    public GameObject endComboParticlePrefab;
    public GameObject particleParent;

    public float bonus;
    public int combo;
    [HideInInspector]
    public int maxCombo;
    /// <summary>
    /// Static handle to the most recently awakened instance, used by other classes (for example
    /// Bonuses) to reach the combo state.
    /// </summary>
    public static Bonus gate;

    float bonusStep = 0.1f;
    int comboMinimum = 6, comboMaximum = 25;

    string comboText = "Combo : ", bonusText = "Bonus : ";

    private void Awake()
    {
        gate = this;
        bonus = 1;
        combo = 0;
        // The bar spans 0 to comboMaximum (25) and shows combo minus comboMinimum, so it fills
        // completely at a combo of 31.
        progressBar.maxValue = comboMaximum;
        fUpdateComboProgress();
        fUpdateBonusText();
    }

    public void fAddCombo()
    {
        combo++;
        if (combo > maxCombo)
        {
            maxCombo = combo;
        }
        // The banner is shown only on the exact step to 6, so it appears once per combo rather
        // than on every later card.
        if (combo == comboMinimum)
        {
            fVeiwCombo();
            Invoke("fHideCombo", 2f);
        }
        if(combo >= comboMinimum)
        {
            AudioManager.fPlaySound(AudioKey.sound11);
        }
        fUpdateComboProgress();
    }
    public void fEndCombo()
    {
        if (combo >= comboMinimum)
        {
            AudioManager.fPlaySound(AudioKey.sound12);
        }
        // A combo of exactly 6 plays the end sound but earns nothing; only combos of 7 or more
        // create particles and bonus.
        if (combo > comboMinimum)
        {
            fCreateParticle();
            fCalculateBonus();
        }
        // Reset after fCalculateBonus, which has already overwritten combo with the excess.
        combo = 0;
        CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].fVeiwEndCombo(false);
        fUpdateComboProgress();
    }
    public void fVeiwCombo()
    {
        comboObject.SetActive(true);
        if (CardStorage.cardsInDeckList.Count != 0)
        {
            CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].fVeiwEndCombo(true);
        }
    }
    /// <summary>
    /// Called after cards are added to the deck, so the end-combo flag moves to the new last card;
    /// below the minimum there is no flag to move.
    /// </summary>
    public void fResetEndComboButton()
    {
        if (combo < comboMinimum)
        {
            return;
        }
        foreach (CardData card in CardStorage.cardsInDeckList)
        {
            card.fVeiwEndCombo(false);
        }
        if (CardStorage.cardsInDeckList.Count != 0)
        {
            CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].fVeiwEndCombo(true);
        }
    }

    public void fHideCombo()
    {
        comboObject.SetActive(false);
    }

    public void fCreateParticle()
    {
        GameObject particleObj = Instantiate(endComboParticlePrefab);
        particleObj.transform.SetParent(particleParent.transform);
        // The particle sits under the last deck card, scaled into the parent's space; for example,
        // a card x of 1.5 gives a local x of 180 at a fixed y of -250.
        particleObj.transform.localPosition = new Vector3(CardStorage.cardsInDeckList[CardStorage.cardsInDeckList.Count - 1].transform.localPosition.x * 100 + 30, -250, 0);
    }

    /// <summary>
    /// The bonus never decreases: a combo of 10 leaves 4 over the minimum, giving 1 + 4 × 0.1 =
    /// 1.4, which replaces the bonus only if that is higher.
    /// </summary>
    void fCalculateBonus()
    {
        combo = combo - comboMinimum;
        if (1 + combo * bonusStep > bonus)
        {
            bonus = 1 + combo * bonusStep;
        }
    }
    void fUpdateComboProgress()
    {
        if (combo == Const.maxCardsCombo)
        {
            AudioManager.fPlaySound(AudioKey.sound14);
        }
    }
    void Update()
    {
        // At exactly comboMinimum the bar is not lowered, so it stays where it was rather than
        // draining toward the 0 target.
        if (progressBar.value > (combo - comboMinimum) && combo != comboMinimum)
        {
            progressBar.value -= Const.offSetStepProgress;
        }
        if (progressBar.value < (combo - comboMinimum))
        {
            progressBar.value += Const.offSetStepProgress;
        }
    }

    public void fUpdateBonusText()
    {
        bonusLabel.text = bonus.ToString("0.0");
    }
}
