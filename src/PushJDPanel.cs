/// <summary>
/// Opens and closes the "PushJDPanel" panel by name through UIManager; EnterPushMode has one mode,
/// Normal.
/// </summary>
public static class PushJDPanel
{
    public const string Name = "PushJDPanel";

    public enum EnterPushMode
    {
        Normal,
    }

    public static void Show(int petId, EnterPushMode mode)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
