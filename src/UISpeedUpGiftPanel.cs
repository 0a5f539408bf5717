public static class UISpeedUpGiftPanel
{
    public const string Name = "UISpeedUpGiftPanel";

    public static void Show(LevelChestGiftConfig config, System.Action callback, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
