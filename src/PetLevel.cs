/// <summary>
/// One row of the pet level table, which PetManager.GetPetLevls fetches with a level id counted
/// from 1.
/// </summary>
public class PetLevel
{
    public float cdBuff;
    public int upgradeCount;
    public string upgradePriceId;
}
