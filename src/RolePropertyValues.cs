/// <summary>
/// Plain holder for a role's property values, from the attack force text to the coin bonus.
/// </summary>
public class RolePropertyValues
{
    public string attackForce;
    public float criticalRate;
    public float criticalDamage;
    public float propTimeAdd;
    public float coidAdd;
}

namespace RolePropertySystem { }
