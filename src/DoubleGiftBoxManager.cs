public class DoubleGiftBoxManager
{
    static DoubleGiftBoxManager _instance;
    public static DoubleGiftBoxManager Instance { get { if (_instance == null) _instance = new DoubleGiftBoxManager(); return _instance; } }

    public void TryShow(GiftPushPageId pageId)
    {
        throw new System.NotImplementedException();
    }
}
