/// <summary>
/// Shows and hides the "PauseUI" panel through UIManager; Show opens it at default depth.
/// </summary>
public static class PauseUI
{
    public const string Name = "PauseUI";

    public static void Show(EnterPauseType type)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
