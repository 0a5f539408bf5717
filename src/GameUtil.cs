/*
 * Sets the given layer on a game object and, by recursion, on every object below it.
 */
using UnityEngine;

public static class GameUtil
{
    public static void SetGameObjectLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        foreach (Transform child in obj.transform)
        {
            SetGameObjectLayer(child.gameObject, layer);
        }
    }
}
