/// <summary>
/// Event carrying a pet id as a string, dispatched under the name "PetUpgradeChangeEventTag", so
/// listeners must register that name rather than the class name.
/// </summary>
public class PetUpgradeChangeEvent : GameEvent
{
    public string petId;

    public PetUpgradeChangeEvent(string petId)
        : base("PetUpgradeChangeEventTag")
    {
        this.petId = petId;
    }
}
