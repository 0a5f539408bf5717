public static class UIChestGiftPanel
{
    public const string Name = "UIChestGiftPanel";

    public static void Show(LevelChestGiftConfig config, PayPos pos, System.Action callback, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
