public class ShowGiftsBoxManager
{
    static ShowGiftsBoxManager _instance;
    public static ShowGiftsBoxManager Instance { get { if (_instance == null) _instance = new ShowGiftsBoxManager(); return _instance; } }

    public void TryShow(ShowGiftsPushPageId pageId)
    {
        throw new System.NotImplementedException();
    }
}
