/// <summary>
/// Kinds of random mission, numbered 0 to 3 in the order declared.
/// </summary>
public enum RandomMissionType
{
    TresureBox,
    CoinBag,
    PropItem,
    Xiaobai,
}

namespace TaskSystem { }
