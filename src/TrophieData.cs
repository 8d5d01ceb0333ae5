/*
 * Inspector-set trophy definition, where key is the prefix of the localization lookups that
 * TrophiesController builds.
 */
using System;
using UnityEngine;

[Serializable]
public class TrophieData
{
    public string key;

    public int amountToGet;

    public int reward;

    public Sprite sprite;
}
