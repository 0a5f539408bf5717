/// <summary>
/// Shows and hides the "MonsterCoinPanel" through UIManager; Show opens it at default depth.
/// </summary>
public static class MonsterCoinPanel
{
    public const string Name = "MonsterCoinPanel";

    public static void Show(int count)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
