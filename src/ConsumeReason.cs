/// <summary>
/// Reasons recorded for spending items; only pet evolution is declared.
/// </summary>
public enum ConsumeReason
{
    ConsumeReason_pet_evolve,
}
