/// <summary>
/// One role row of the "RoleConfig" table; id is the role's item id and model is a Resources path.
/// </summary>
public class RoleAttr
{
    public int id;
    public int unlockPayConfigId;
    public int oneKeyUpgradePrice;
    public string model;
}
