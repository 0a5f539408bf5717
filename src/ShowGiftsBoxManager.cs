public class ShowGiftsBoxManager
{
    static ShowGiftsBoxManager _instance;
    public static ShowGiftsBoxManager Instance { get { if (_instance == null) _instance = new ShowGiftsBoxManager(); return _instance; } }

    const string PanelName = "ShowGiftsBoxPanel";

    // The server switches the push on per page ("ShowGiftsBox" + page id: 1).
    public void TryShow(ShowGiftsPushPageId pageId)
    {
        if (ServerData.GetIntParam("ShowGiftsBox" + (int)pageId, 0) == 1)
            UIManager.instance.ShowPanel(PanelName);
    }
}
