/// <summary>
/// Opens the role weapon panel through UIManager with no depth given, and closes it.
/// </summary>
public static class UIRoleWeaponPanel
{
    public const string Name = "UIRoleWeaponPanel";

    public static void Show(int roleWeaponId, EnterRoleWeapon from)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}

namespace WeaponSystem { }
