/// <summary>
/// Event named "PetUIDowloadEvent" carrying a pet id; PetRewardManager.OpenEgg waits for one whose
/// petId matches its own.
/// </summary>
public class PetUIDowloadEvent : GameEvent
{
    public int petId;

    public PetUIDowloadEvent(int petId)
        : base("PetUIDowloadEvent")
    {
        this.petId = petId;
    }
}
