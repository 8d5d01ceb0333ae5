/*
 * Random card values. Random.Range with int bounds excludes the upper one, so 1 to 13 is returned.
 */
using UnityEngine;
using System.Collections.Generic;

public class Randomizer {
  public static int fGetRandomCardValue () {
    return Random.Range(1, 14);
  }
  //----------------------------------------------------------------------------
  public static int fGetRandomWildValue () {
    // In a joker level the wild value is always Const.jokerValue.
    if (Game.jokerInLevel[Game.currentLevel - 1]) {
      return Const.jokerValue;
    }

    List<int> list = new List<int>();

    for (int i = 1; i < 14; i++) //заполняю значениями
    {
      list.Add(i);
    }

    // Free slots hold 0, which is not in the list, so only values already in use are removed.
    for (int i = 0; i < LevelCash.wildValues.Length; i++) //удаляю имеющиеся значения
    {
      try {
        list.Remove(LevelCash.wildValues[i]);
      }
      catch {
      }
    }

    // With wildValues {5, 0, 0}, one of the 12 values other than 5 is picked.
    return list[Random.Range(0, list.Count)];
  }
  //----------------------------------------------------------------------------
}
