/*
 * Rounds each component of a 2D vector to the nearest whole number.
 */
using UnityEngine;

public static class CommonUtilities  {
    public static Vector2 roundVec2(Vector2 v)
    {
        return new Vector2(Mathf.Round(v.x), Mathf.Round(v.y));
    }
}
