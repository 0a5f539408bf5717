/// <summary>
/// Pet tables; every array is indexed by pet item id - 31, except m_PetLevelArr (by level id - 1)
/// and m_PetEvolutionArr[pet][evolution level - 1].
/// </summary>
public class PetConfigs
{
    public int m_TotalPetCount;
    public PetConfig[] m_PetConfigArr;
    public PetSkill[] m_PetSkillArr;
    public PetBuff[] m_PetBuffArr;
    public PetLevel[] m_PetLevelArr;
    public PetEvolutionData[][] m_PetEvolutionArr;
    public PetFood[] m_PetFoodArr;
}
