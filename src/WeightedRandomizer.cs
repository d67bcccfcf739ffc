/*
 * Picks a key at random with probability proportional to its integer weight. From wraps a
 * dictionary in a WeightedRandomizer, which keeps a reference to that same dictionary, so later
 * edits to it change the following picks. Each TakeOne sorts a new list of the pairs by ascending
 * weight and walks it.
 */
using System;
using System.Collections.Generic;

public static class WeightedRandomizer
{
    public static WeightedRandomizer<R> From<R>(Dictionary<R, int> spawnRate)
    {
        return new WeightedRandomizer<R>(spawnRate);
    }
}

public class WeightedRandomizer<T>
{
    /// <summary>
    /// Shared by all instances with the same T.
    /// </summary>
    static System.Random _random = new System.Random();

    Dictionary<T, int> _weights;

    public WeightedRandomizer(Dictionary<T, int> weights)
    {
        _weights = weights;
    }

    public T TakeOne()
    {
        var weights = Sort(_weights);
                
        int totalSum = 0;
        foreach (var pair in _weights)
        {
            totalSum += pair.Value;
        }

        // Example: weights A=1 and B=3 give totalSum 4 and a roll in 0..3. Roll 0 picks A; roll 2
        // is not below 1, drops to 1, which is below 3, so B is picked. A weight of 0 is never
        // chosen by the walk, since no roll is below 0.
        int itemWeightIndex = _random.Next(0, totalSum);
        // Default pick, the heaviest entry after sorting, used if the walk finds nothing.
        T selected = weights[weights.Count - 1].Key;

        foreach (var pair in weights)
        {
            if (itemWeightIndex < pair.Value)
            {
                selected = pair.Key;
                break;
            }

            itemWeightIndex = itemWeightIndex - pair.Value;
        }

        return selected;
    }

    List<KeyValuePair<T, int>> Sort(Dictionary<T, int> weights)
    {
        List<KeyValuePair<T, int>> myList = new List<KeyValuePair<T, int>>(weights);

        myList.Sort((firstPair, nextPair) =>  {
            return firstPair.Value.CompareTo(nextPair.Value);
        });

        return myList;
    }
}
