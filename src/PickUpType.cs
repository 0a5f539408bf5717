/// <summary>
/// Pick-up kinds; II is the only member and has the value 0.
/// </summary>
public enum PickUpType
{
    II,
}
