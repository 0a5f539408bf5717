/// <summary>
/// Opens the gift pack panel at the given depth through UIManager, and closes it again.
/// </summary>
public static class UIGiftPackAPanel
{
    public const string Name = "UIGiftPackAPanel";

    public static void Show(bool fromResurrect, System.Action callback, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
