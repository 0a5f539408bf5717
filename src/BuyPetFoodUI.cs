using UnityEngine;

public class BuyPetFoodUI : MonoBehaviour
{
    public const string Name = "BuyPetFoodUI";
    public UISprite foodSprite;
    public UILabel foodNum;

    // index is the 0-based place of the food in the pet config's food list (PetFoodUI.OnClickFood).
    public void Init(int index)
    {
        PetFood food = PetManager.SharedPetManager().m_PetConfigs.m_PetFoodArr[index];
        Item foodItem = PetManager.SharedPetManager().GetPetFoodItem(food);
        foodSprite.spriteName = foodItem.spriteName;
        foodNum.text = "x" + foodItem.Count;
    }
}
