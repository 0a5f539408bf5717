/// <summary>
/// Opens the endless resurrect panel at a depth through UIManager, and closes it.
/// </summary>
public static class UIEndlessResurrectPanel
{
    public const string Name = "UIEndlessResurrectPanel";

    public static void Show(int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
