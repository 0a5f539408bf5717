/// <summary>
/// Kinds of endless run; only the boss mode is declared.
/// </summary>
public enum EndlessType
{
    BossMode,
}
