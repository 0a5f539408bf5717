/// <summary>
/// Opens or closes the panel called Name through UIManager, which finds or loads it first.
/// </summary>
public static class UIActivityCompetitionResultPanel
{
    public const string Name = "UIActivityCompetitionResultPanel";

    public static void Show(bool isWin)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
