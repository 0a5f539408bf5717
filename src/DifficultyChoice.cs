/// <summary>
/// Shows and hides the DifficultyChoice panel by name through UIManager, without passing a depth.
/// </summary>
public static class DifficultyChoice
{
    public const string Name = "DifficultyChoice";

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
