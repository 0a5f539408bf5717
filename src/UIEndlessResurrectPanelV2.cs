/// <summary>
/// Closes the panel called Name through UIManager, if it exists.
/// </summary>
public static class UIEndlessResurrectPanelV2
{
    public const string Name = "UIEndlessResurrectPanelV2";

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
