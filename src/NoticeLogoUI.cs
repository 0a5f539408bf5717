// The notice dialog with an item's logo: message and item of the latest Show stay here for the panel.
public static class NoticeLogoUI
{
    public const string Name = "NoticeLogoUI";
    public static string content;
    public static int itemId;

    public static void Show(string message, int logoItemId, int depth = 0)
    {
        content = message;
        itemId = logoItemId;
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
