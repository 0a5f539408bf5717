/// <summary>
/// Data row for one pet's buff, which PetManager.GetPetBuff looks up by pet id from the loaded pet
/// tables.
/// </summary>
public class PetBuff
{
    public float m_InitBonus;
    public float m_BonusIncrement;
    public string m_Description;
}
