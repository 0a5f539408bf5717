/// <summary>
/// Hides the panel registered as BuyCoinUI through UIManager.
/// </summary>
public static class BuyCoinUI
{
    public const string Name = "BuyCoinUI";

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
