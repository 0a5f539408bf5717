public static class LockRoleViewUI
{
    public const string Name = "LockRoleViewUI";

    public static void Show(int roleId, EnterLockRoleRrom from, int depth, System.Action<bool> callback)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
