/// <summary>
/// A pet's skill row; TestUIInterface.getSkillItemId maps a skill to its m_ItemId.
/// </summary>
public class PetSkill
{
    public float m_InitCD;
    public string skillSpriteName;
    public int m_ItemId;
}
