/*
 * Panel component that sets itself as the static instance in Awake; the static Show opens the
 * "PushXPanel" panel by name through UIManager.
 */
using UnityEngine;

public class PushXPanel : MonoBehaviour
{
    public const string Name = "PushXPanel";
    public static PushXPanel instance;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name);
    }
}
