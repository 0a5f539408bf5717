/// <summary>
/// Role skill kinds; EquipSkill is the only one and has the value 0.
/// </summary>
public enum RoleSkillType
{
    EquipSkill,
}
