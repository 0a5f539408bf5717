/// <summary>
/// Reasons for a payment, with Pause at 0 and counting up by one.
/// </summary>
public enum PayReason
{
    Pause,
    ONEKEY_UPGRADE,
    ONKEY_WEAPONEVOLUTION,
    DEGREE_BUY,
}
