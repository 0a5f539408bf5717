/// <summary>
/// A pet food entry naming the item that PetManager.GetPetFoodItem fetches from ItemManager.
/// </summary>
public class PetFood
{
    public int m_ItemId;
}
