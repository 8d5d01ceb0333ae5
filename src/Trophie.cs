/*
 * Runtime state of one trophy: progress in amount, target amountToGet, coin reward, localized
 * texts, sprite and a shown flag.
 */
using UnityEngine;

public class Trophie
{
    public int amount;

    public int amountToGet;

    public int reward;

    public bool showed;

    public string name;

    public string description;

    public string rewardText;

    public Sprite sprite;
}
