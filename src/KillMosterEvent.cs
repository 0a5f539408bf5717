/// <summary>
/// Game event named after GameEventName.KillMonsterEvent, carrying the isShoot flag set at
/// construction.
/// </summary>
public class KillMosterEvent : GameEvent
{
    public bool isShoot;

    public KillMosterEvent(bool isShoot) : base(GameEventName.KillMonsterEvent.ToString())
    {
        this.isShoot = isShoot;
    }
}
