/// <summary>
/// Show keeps the callback and opens the panel at a depth; Hide closes it, then clears and calls
/// the callback, so each callback runs at most once.
/// </summary>
public static class UIChestGiftPanel
{
    public const string Name = "UIChestGiftPanel";
    static System.Action onClose;

    public static void Show(LevelChestGiftConfig config, PayPos pos, System.Action callback, int depth)
    {
        onClose = callback;
        UIManager.instance.ShowPanel(Name, depth);
    }

    // Closing the panel calls back whoever opened it.
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
        System.Action callback = onClose;
        onClose = null;
        if (callback != null) callback();
    }
}
