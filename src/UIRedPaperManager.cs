public class UIRedPaperManager
{
    static UIRedPaperManager _instance;
    public static UIRedPaperManager Instance { get { if (_instance == null) _instance = new UIRedPaperManager(); return _instance; } }

    public bool CanStart()
    {
        throw new System.NotImplementedException();
    }
}
