/// <summary>
/// An empty class that VipManager stores through SetVipInf.
/// </summary>
public class VipImp
{
}
