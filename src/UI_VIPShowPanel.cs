/*
 * Keeps the last awakened instance; Show opens the panel named VIPShowPanel, not the class name.
 */
using UnityEngine;

public class UI_VIPShowPanel : MonoBehaviour
{
    public const string Name = "VIPShowPanel";
    public static UI_VIPShowPanel instance;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name);
    }
}
