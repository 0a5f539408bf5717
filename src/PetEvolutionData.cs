/// <summary>
/// Requirements of one evolution step: PetEvolve in Normal mode checks the pet's level against
/// m_RequiredLevel, then spends m_RequiredCount fragments.
/// </summary>
public class PetEvolutionData
{
    public int m_RequiredCount;
    public int m_RequiredLevel;
}
