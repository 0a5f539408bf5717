/// <summary>
/// Shows the BuyDiamondUI panel at a given depth through UIManager and hides it by the same name.
/// </summary>
public static class BuyDiamondUI
{
    public const string Name = "BuyDiamondUI";

    public static void Show(int giftId, BuyDiamondType type, CallBack_Void callback, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
