/// <summary>
/// Memberless type that OpenEggManager.Initialize stores as mInf.
/// </summary>
public class OpenEggInfImpl
{
}
