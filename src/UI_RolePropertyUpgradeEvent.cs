/// <summary>
/// A game event carrying a property id, named RolePropertyUpgradeEvent without the UI_ prefix.
/// </summary>
public class UI_RolePropertyUpgradeEvent : GameEvent
{
    public int propertyId;

    public UI_RolePropertyUpgradeEvent(int propertyId)
        : base("RolePropertyUpgradeEvent")
    {
        this.propertyId = propertyId;
    }
}
