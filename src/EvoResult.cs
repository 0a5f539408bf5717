/// <summary>
/// Outcomes of an evolution attempt: success, too few pets, or not qualified.
/// </summary>
public enum EvoResult
{
    Success,
    InsufficientPet,
    NonQualified,
}
