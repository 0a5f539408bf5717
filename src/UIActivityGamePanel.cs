/// <summary>
/// Opens or closes the panel called Name through UIManager's shared instance.
/// </summary>
public static class UIActivityGamePanel
{
    public const string Name = "UIActivityGamePanel";

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
