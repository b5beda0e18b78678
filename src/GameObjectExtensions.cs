/*
 * Adds GetActive to GameObject, true only when active in the hierarchy.
 */
using UnityEngine;

public static class GameObjectExtensions
{
    public static bool GetActive(this GameObject target)
    {
        return target.activeInHierarchy;
    }
}
