/// <summary>
/// Where a gift panel is opened from, passed to FightGiftUI.Show.
/// </summary>
public enum EnterGifType
{
    fight,
    family,
}
