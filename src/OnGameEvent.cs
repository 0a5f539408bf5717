/// <summary>
/// Handler signature for a game event: the sender object and the event.
/// </summary>
public delegate void OnGameEvent(object sender, GameEvent evt);
