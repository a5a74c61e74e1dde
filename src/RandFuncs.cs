using UnityEngine;

/// <summary>
/// Random helpers for the AI, weather and splash scripts.
/// </summary>
public static class RandFuncs
{
    /// <summary>
    /// Picks an index with a chance in proportion to its weight: { 0.9f, 0.1f } gives 0 nine times in ten.
    /// </summary>
    public static int Sample(float[] odds)
    {
        float total = 0f;
        foreach (float odd in odds)
        {
            total += odd;
        }
        float pick = Random.value * total;
        for (int i = 0; i < odds.Length; i++)
        {
            if (pick < odds[i])
            {
                return i;
            }
            pick -= odds[i];
        }
        // Only reached when the pick lands on the total itself; the last weighted index takes it.
        for (int i = odds.Length - 1; i > 0; i--)
        {
            if (odds[i] > 0f)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// An int from min up to but not including max, so callers can index arrays with it.
    /// </summary>
    public static int RndRange(int min, int max)
    {
        return Random.Range(min, max);
    }
}
