/*
 * Returns the largest of three floats using at most two comparisons.
 */
using UnityEngine;

class Element
{
    public static float Max(float r, float g, float b)
    {
        if (r >= g)
        {
            if (r >= b) return r;
            return b;
        }
        else
        {
            if (g >= b) return g;
            return b;
        }
    }
}
