/// <summary>
/// Shows and hides the FightGiftUI panel by name; Show takes an entry type, a depth and a callback.
/// </summary>
public static class FightGiftUI
{
    public const string Name = "FightGiftUI";

    public static void Show(EnterGifType type, int depth, System.Action callback)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
