/// <summary>
/// Shows the EquipmentUI panel at a given depth and hides it by name; EnterEquipType marks a normal
/// or an in-game opening.
/// </summary>
public static class EquipmentUI
{
    public const string Name = "EquipmentUI";

    public enum EnterEquipType
    {
        normal,
        gamerun,
    }

    public static void Show(int equipId, int depth, EnterEquipType enterType)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
