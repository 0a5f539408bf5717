/*
 * Keeps the last awakened red paper panel in instance; Name is its panel name.
 */
using UnityEngine;

public class UIRedPaperPanel : MonoBehaviour
{
    public const string Name = "UIRedPaperPanel";
    public static UIRedPaperPanel instance;

    void Awake()
    {
        instance = this;
    }
}
