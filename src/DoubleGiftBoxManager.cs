public class DoubleGiftBoxManager
{
    static DoubleGiftBoxManager _instance;
    public static DoubleGiftBoxManager Instance { get { if (_instance == null) _instance = new DoubleGiftBoxManager(); return _instance; } }

    const string PanelName = "DoubleGiftBoxPanel";

    // The server switches the push on per page ("DoubleGiftBox" + page id: 1).
    public void TryShow(GiftPushPageId pageId)
    {
        if (ServerData.GetIntParam("DoubleGiftBox" + (int)pageId, 0) == 1)
            UIManager.instance.ShowPanel(PanelName);
    }
}
