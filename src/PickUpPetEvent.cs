/// <summary>
/// Event carrying a pet id, named from the text of GameEventName.PickUpPetEvent, so listeners
/// register that text.
/// </summary>
public class PickUpPetEvent : GameEvent
{
    public int petId;

    public PickUpPetEvent(int petId) : base(GameEventName.PickUpPetEvent.ToString())
    {
        this.petId = petId;
    }
}
