/// <summary>
/// One charge entry: its id, type, the item given, the count, the money and a description.
/// </summary>
public class chargeConfig
{
    public int chargeId;
    public ChargeType type;
    public int itemId;
    public int count;
    public float money;
    public string desc;
}
