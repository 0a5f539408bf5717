/// <summary>
/// A lazily created single instance holding the UIAssistInf last passed to SetUIInterface, which
/// stays null until that call.
/// </summary>
public class UIAssistToolsManager
{
    static UIAssistToolsManager _instance;
    public static UIAssistToolsManager Instance { get { if (_instance == null) _instance = new UIAssistToolsManager(); return _instance; } }

    public UIAssistInf mUIInterface;

    public void SetUIInterface(UIAssistInf inf)
    {
        mUIInterface = inf;
    }
}
