/// <summary>
/// A lazily created single instance; Initialize has an empty body and changes nothing.
/// </summary>
public class UIPushManager
{
    static UIPushManager _instance;
    public static UIPushManager instance { get { if (_instance == null) _instance = new UIPushManager(); return _instance; } }

    public void Initialize()
    {
    }
}
