/*
 * Holds the level's coin count behind a property that redraws the label on every change; Awake
 * resets it to 0, which also clears the label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Money : MonoBehaviour {
    Text _moneyLabel;
    public TextMeshProUGUI moneyLabel;
    int _money;
    public int moneyNormal = 5;
    public int moneyBonus = 25;
    public int moneyOther = 20;

    public static Money gate;
    void Awake()
    {
        gate = this;
        money = 0;
    }
	
    public int money
    {
        get
        {
            return _money;
        }
        set
        {
            _money = value;
            moneyLabel.SetText(Convert.ToString(_money));
        }
    }

    public int moneyWithBonus
    {
        get
        {
            // The product is truncated, so 7 coins with a bonus of 1.5 give 10.
            return (int)(_money*Bonus.gate.bonus);
        }
    }
}
