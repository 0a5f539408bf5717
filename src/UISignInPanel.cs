/// <summary>
/// Opens the sign-in panel at the given depth through UIManager, and closes it.
/// </summary>
public static class UISignInPanel
{
    public const string Name = "UISignInPanel";

    public static void Show(bool isAuto, bool fromButton, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
