/// <summary>
/// Holds button captions as static strings that stay null until Init runs; the role and equipment
/// captions get the same text.
/// </summary>
public static class ButtonText
{
    public static string OneKeyUpgradeRole;
    public static string OneKeyUpgradeEquipMent;
    public static string OneKeyUpgradeWeapon;

    public static void Init()
    {
        OneKeyUpgradeRole = "一键满级";
        OneKeyUpgradeEquipMent = "一键满级";
        OneKeyUpgradeWeapon = "一键进化";
    }
}
