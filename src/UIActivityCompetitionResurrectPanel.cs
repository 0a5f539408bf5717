/// <summary>
/// Opens or closes the panel called Name through UIManager, with no depth given.
/// </summary>
public static class UIActivityCompetitionResurrectPanel
{
    public const string Name = "UIActivityCompetitionResurrectPanel";

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
