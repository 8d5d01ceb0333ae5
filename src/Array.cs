/*
 * Builds a random permutation of the integers from min up to, but not including, max, using
 * Unity's random generator; when max is not above min the result is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Array
{
    public static int[] GetRandomNumbersArray(int min, int max)
    {
        List<int> random = new List<int>();

        for (int i = min; i < max; i++)
        {
            random.Add(i);
        }

        int[] result = new int[random.Count];
        int j = 0;
        int ind = 0;
        for (; j < result.Length; j++)
        {
            // Draws a value still left in the pool and then removes it, so each number appears
            // once; e.g. min 0 and max 3 may give {2,0,1}.
            ind = random[Random.Range(0, random.Count)];
            result[j] = ind;
            random.Remove(ind);
        }
        return result;
    }
}
