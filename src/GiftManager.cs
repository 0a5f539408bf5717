/// <summary>
/// Creates one GiftManager on the first read of instance and returns that object afterwards.
/// </summary>
public class GiftManager
{
    static GiftManager _instance;
    public static GiftManager instance { get { if (_instance == null) _instance = new GiftManager(); return _instance; } }

    public void Initialize()
    {
    }
}
