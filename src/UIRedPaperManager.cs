public class UIRedPaperManager
{
    static UIRedPaperManager _instance;
    public static UIRedPaperManager Instance { get { if (_instance == null) _instance = new UIRedPaperManager(); return _instance; } }

    // The red paper starts when its panel is not already open.
    public bool CanStart()
    {
        return UIRedPaperPanel.instance == null || !UIRedPaperPanel.instance.gameObject.activeSelf;
    }

    public void Show()
    {
        UIManager.instance.ShowPanel(UIRedPaperPanel.Name);
    }
}
