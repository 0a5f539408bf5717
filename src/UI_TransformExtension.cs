using System.Collections.Generic;
using UnityEngine;

public static class UI_TransformExtension
{
    public static void DeleteAllChild(this Transform transform)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
    }

    public static void ResetTransform(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    // One child made from the prefab for each sprite name, showing that sprite.
    public static void AddItemToGrid(this Transform grid, GameObject prefab, List<string> spriteNames)
    {
        foreach (string spriteName in spriteNames)
        {
            GameObject item = NGUITools.AddChild(grid.gameObject, prefab);
            item.GetComponentInChildren<UISprite>().spriteName = spriteName;
        }
    }

    public static void AddItemToGridSetPosition(this Transform grid, GameObject prefab, List<Item> items, bool flag, int distance)
    {
        throw new System.NotImplementedException();
    }

    public static void RefreshUIGrid(this Transform grid)
    {
        throw new System.NotImplementedException();
    }

    // Makes the sprite pixel perfect, then shrinks it so that its longer side is at most maxSize.
    public static void SetMaxScale(this UISprite sprite, int maxSize)
    {
        sprite.MakePixelPerfect();
        int longer = Mathf.Max(sprite.width, sprite.height);
        if (longer > maxSize)
        {
            sprite.SetDimensions(sprite.width * maxSize / longer, sprite.height * maxSize / longer);
        }
    }
}
