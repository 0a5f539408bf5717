using System.Collections.Generic;
using UnityEngine;

public static class UI_TransformExtension
{
    // The children leave at once (a grid refreshed in the same frame no longer counts them) and are destroyed.
    public static void DeleteAllChild(this Transform transform)
    {
        while (transform.childCount > 0)
        {
            Transform child = transform.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    public static void ResetTransform(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    // The cell art is blank here, so each cell made from the prefab gets the sprite it shows.
    static GameObject AddCell(Transform grid, GameObject prefab, string spriteName)
    {
        GameObject cell = NGUITools.AddChild(grid.gameObject, prefab);
        cell.AddComponent<UISprite>().spriteName = spriteName;
        return cell;
    }

    // One cell for each sprite name.
    public static void AddItemToGrid(this Transform grid, GameObject prefab, List<string> spriteNames)
    {
        foreach (string spriteName in spriteNames)
            AddCell(grid, prefab, spriteName);
    }

    // One cell for each item, with its count, placed distance apart in a row (centred on the grid when center).
    public static void AddItemToGridSetPosition(this Transform grid, GameObject prefab, List<Item> items, bool center, int distance)
    {
        float start = center ? -(items.Count - 1) * distance / 2f : 0f;
        for (int i = 0; i < items.Count; i++)
        {
            GameObject cell = AddCell(grid, prefab, items[i].spriteName);
            GameObject count = new GameObject("Count");
            count.transform.parent = cell.transform;
            count.AddComponent<UILabel>().text = items[i].Count.ToString();
            cell.transform.localPosition = new Vector3(start + i * distance, 0f, 0f);
        }
    }

    public static void RefreshUIGrid(this Transform grid)
    {
        grid.GetComponent<UIGrid>().Reposition();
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
