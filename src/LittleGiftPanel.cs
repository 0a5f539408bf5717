/// <summary>
/// Shows the UIManager panel named "LittleGiftPanel" at the given depth, and hides it.
/// </summary>
public static class LittleGiftPanel
{
    public const string Name = "LittleGiftPanel";

    public static void Show(int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
