/// <summary>
/// One pet's row of the pet config table; PetManager.Initialize builds a PetAttribute from each row
/// and parses m_PetId as an integer item id, and PetEvolve spends upgradeFragmentId items.
/// </summary>
public class PetConfig
{
    public string m_PetId;
    public int m_SkillId;
    public string levelIds;
    public int m_MaxLevel;
    public int m_MaxEvoLevel;
    public string m_EvolutionByLevel;
    public string m_StrEvolutionLevelPrice;
    public string m_StrEvolutionPrice;
    public int m_Version;
    public int payConfigId;
    public int buyFragmentId;
    public int priceInFragement;
    public int upgradeFragmentId;
}
