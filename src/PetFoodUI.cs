/*
 * Food panel that refreshes on each enable, filling child slots under petTr with the matching
 * food's sprite and count. A click opens BuyPetFoodUI for that slot.
 */
using UnityEngine;

public class PetFoodUI : MonoBehaviour
{

	public static string Name = "PetFoodPanel";
	public Transform petTr;
	

	void OnEnable()
	{
		UpdateFoods();
	}
	
	private void UpdateFoods()
	{
		PetFood[] foodArr = PetManager.SharedPetManager().m_PetConfigs.m_PetFoodArr;
		for (int i = 0; i < petTr.childCount; ++i)
		{
			// Slots beyond the food list keep whatever they showed before.
			if (i < foodArr.Length)
				InitFood(petTr.GetChild(i), PetManager.SharedPetManager().GetPetFoodItem(foodArr[i]));
		}
	}
	
	public void OnClose()
	{
		UIManager.instance.HidePanel(Name);
	}
	
	private void InitFood(Transform foodTr, Item foodItem)
	{
		UISprite sprite = foodTr.FindChild("foodSprite").GetComponent<UISprite>();
		sprite.spriteName = foodItem.spriteName;
		sprite.MakePixelPerfect();
		
		UILabel num = foodTr.FindChild("foodNum").GetComponent<UILabel>();
		num.text = "x" + foodItem.Count;
	}
	
	public void OnClickFood(GameObject button)
	{
		int index = 0;
		// The name after its first four characters is a 1-based slot number, so food3 gives index
		// 2. A non-numeric suffix does nothing.
		if (int.TryParse(button.name.Substring(4), out index))
		{
			index = index - 1;
			
			UIManager.instance.ShowPanel(BuyPetFoodUI.Name, 3000);
			UIManager.instance.GetPanel(BuyPetFoodUI.Name).SendMessage("Init", index );

		}
	}
	

}
