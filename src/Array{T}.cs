/*
 * Returns a shuffled copy of the given array and leaves the input untouched, drawing its indexes
 * one at a time from a shrinking pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class Array<T>
{
    public T[] SortArrayRandom(T[] array)
    {
        List<int> random = new List<int>();

        for(int i = 0; i < array.Length; i++)
        {
            random.Add(i);
        }

        T[] result = new T[array.Length];
        int j = 0;
        int ind = 0;
        for(; j < result.Length; j++)
        {
            // Each index is drawn once, so every element lands in the result exactly once.
            ind = random[Random.Range(0, random.Count)];
            result[j] = array[ind];
            random.Remove(ind);
        }
        return result;
    }
}
