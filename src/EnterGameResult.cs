/// <summary>
/// Outcomes of trying to enter a game: success, or one of three reasons entry is refused.
/// </summary>
public enum EnterGameResult
{
    Success,
    Last_Level_Not_Complete,
    Lock_Star,
    Lock_Physical,
}
