/// <summary>
/// Values naming where an entry comes from; only FromGameRun is declared.
/// </summary>
public enum EnterLockRoleRrom
{
    FromGameRun,
}
