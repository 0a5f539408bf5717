/// <summary>
/// Opens the upgrade panel at the given depth through UIManager, and closes it.
/// </summary>
public static class UpgradeUI
{
    public const string Name = "UpgradeUI";

    public static void Show(int roleId, EnterUpgradeUIReason reason, int depth, System.Action callback)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
