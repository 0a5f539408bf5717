/// <summary>
/// A lazily created single instance; Initialize has an empty body.
/// </summary>
public class UITaskManager
{
    static UITaskManager _instance;
    public static UITaskManager instance { get { if (_instance == null) _instance = new UITaskManager(); return _instance; } }

    public void Initialize()
    {
    }
}
