/// <summary>
/// Where a reward display is opened from: the normal place or the result panel.
/// </summary>
public enum EnterRewardShowFrom
{
    normal,
    resultPanel,
}
