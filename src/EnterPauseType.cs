/// <summary>
/// Outcomes of entering a pause; only PauseSuccess is declared.
/// </summary>
public enum EnterPauseType
{
    PauseSuccess,
}
