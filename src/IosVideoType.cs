/// <summary>
/// Video placements, passed as a number to the iOS video call.
/// </summary>
public enum IosVideoType
{
    VIDEO_MAIN_UI,
}
