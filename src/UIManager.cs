using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public List<string> alertTips = new List<string>();
    Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
    List<GameObject> shownPanels = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    // A panel is a child named after it under this root, or else the prefab of that name loaded
    // from Resources; showing it makes it the top panel.
    public void ShowPanel(string name)
    {
        GameObject panel = GetPanel(name);
        if (panel == null)
        {
            panel = (GameObject)Instantiate(Resources.Load(name));
            panel.name = name;
            panel.transform.parent = transform;
            panels[name] = panel;
        }
        panel.SetActive(true);
        shownPanels.Remove(panel);
        shownPanels.Add(panel);
    }

    // z is the panel's distance in front of the root (GetTopPanelZ reads it back).
    public void ShowPanel(string name, int z)
    {
        ShowPanel(name);
        Transform t = panels[name].transform;
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -z);
    }

    // destroy frees the panel (callers pass true when leaving a whole screen); the next
    // ShowPanel loads it again.
    public void HidePanel(string name, bool destroy = false)
    {
        GameObject panel = GetPanel(name);
        if (panel == null)
            return;
        panel.SetActive(false);
        shownPanels.Remove(panel);
        if (destroy)
        {
            panels.Remove(name);
            Destroy(panel);
        }
    }

    public GameObject GetPanel(string name)
    {
        GameObject panel;
        if (panels.TryGetValue(name, out panel) && panel != null)
            return panel;
        Transform t = FindPanel(transform, name);
        if (t == null)
            return null;
        panels[name] = t.gameObject;
        return t.gameObject;
    }

    static Transform FindPanel(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
                return child;
            Transform found = FindPanel(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    public GameObject GetTopPanel()
    {
        for (int i = shownPanels.Count - 1; i >= 0; i--)
        {
            if (shownPanels[i] != null && shownPanels[i].activeSelf)
                return shownPanels[i];
        }
        return null;
    }

    public int GetTopPanelZ()
    {
        GameObject top = GetTopPanel();
        return top == null ? 0 : (int)Mathf.Abs(top.transform.localPosition.z);
    }

    // Puts the widgets of target (and of its children when withChildren) at depth. highlight is set
    // for the button a tutorial step points at; the depth given already orders it.
    public static void SetDepth(int depth, Transform target, bool highlight, bool withChildren)
    {
        UIWidget[] widgets = withChildren ? target.GetComponentsInChildren<UIWidget>(true) : target.GetComponents<UIWidget>();
        foreach (UIWidget widget in widgets)
            widget.depth = depth;
    }

    public void showAlertTip(string message)
    {
        alertTips.Add(message);
    }
}
