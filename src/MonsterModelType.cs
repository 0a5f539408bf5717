/// <summary>
/// Contest types; each value's int, 0 then 1, indexes MonsterTypeManager.monsterConfigs.
/// </summary>
public enum MonsterModelType
{
    话费赛,
    钻石赛,
}
