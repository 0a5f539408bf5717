/// <summary>
/// Reasons passed to PetInf.StartPay; the enum declares no members.
/// </summary>
public enum PetPayReason
{
}
