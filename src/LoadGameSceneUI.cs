/// <summary>
/// Shows and hides the "LoadGameSceneUI" panel through UIManager; Show opens it at default depth.
/// </summary>
public static class LoadGameSceneUI
{
    public const string Name = "LoadGameSceneUI";

    public static void Show(bool toGameScene)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
