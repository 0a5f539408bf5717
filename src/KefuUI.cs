/// <summary>
/// Shows and hides the UIManager panel named "KefuUI" at default depth.
/// </summary>
public static class KefuUI
{
    public const string Name = "KefuUI";

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
