/// <summary>
/// One level of a role property: the value it adds and its price string, whose first parsed item
/// GetPriceItem returns as the cost.
/// </summary>
public class RolePropertyLevel
{
    public float value;
    public string price;
    public int upgradeCount;

    public Item GetPriceItem()
    {
        return ConfigAnalyse.ChangeStringToItems(price)[0];
    }
}
