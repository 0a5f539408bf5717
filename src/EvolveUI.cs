/*
 * Defines a serializable reward pack, which parses item entries from text and shuffles them, and
 * the evolution panel for the selected pet. The panel rebuilds on each enable and Refresh in a
 * fixed order. InitData caches the pet, its attributes and its next evolution data, InitModel
 * rebuilds the two models, and InitUI fills the stars, names, skill text and fragment progress
 * from that cache. OnEvolve tries a normal evolution and opens EvolveTipUI when fragments or level
 * fall short. OnSuperEvolve pays first and evolves to max on success.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EggRewardPack
{
	public int id = 0;
	public int itemId = 0;
	public string content = "";
	
	public List<Item> items = new List<Item>();

	/// <summary>
	/// Swaps ten random pairs in place and returns the stored list itself, so the shuffle persists.
	/// Random.Range with int bounds excludes count, which keeps both indices in range.
	/// </summary>
	public List<Item> getItems()
	{
		int count = items.Count;
		for(int i = 0; i < 10; ++ i)
		{
			int m = UnityEngine.Random.Range(0, count);
			int n = UnityEngine.Random.Range(0, count);
			
			Item itemM = items[m];
			Item itemN = items[n];
			
			items[m] = itemN;
			items[n] = itemM;
		}
		
		return items;
	}
	
	/// <summary>
	/// Content holds comma-separated id_count_rarity entries; for example, 5_3_2 adds item 5 with
	/// count 3 and Level 2. Entries whose id fails to parse or is not positive are skipped, and an
	/// unparsable count or rarity becomes 0. Each call appends to items without clearing it.
	/// </summary>
	public void Parse()
	{
		string[] itemSplits = content.Split(',');
		int len = itemSplits.Length;
		
		string str = "";
		int itemId = -1;
		for(int i = 0; i < len; ++ i)
		{
			str = itemSplits[i];
			string[] arr = str.Split('_');
			
			if(int.TryParse(arr[0], out itemId))
			{
				if(itemId > 0)
				{
					int itemCount= 0;
					int.TryParse(arr[1], out itemCount);
					Item item = ItemManager.instance.CloneItem(itemId, itemCount);
					
					int itemRare = 0;
					int.TryParse(arr[2], out itemRare);
					
					item.Level = itemRare;
					
					items.Add(item);
				}
			}
		}
	}
}

public class EvolveUI : MonoBehaviour
{
	public static string name = "EvolvePanel";
	public static  EvolveUI instance = null;
	
	private int petId;
	private EvoResult evoResult;
	
	private PetAttribute petAttribute;
	private PetEvolutionData petEvolutionData;
	private Item petItem;

	public GameObject nowModel;
	public GameObject nextModel;
	
	public GameObject nextLevelObject;      //进阶路线显示
	public GameObject maxLevelSprite;       //满级显示
	public UISprite petNum;

	public UISprite[] nowQuality;           //现在星星
	public UISprite[] nextQuality;          //未来星星
	public Transform nowPetPosition;        //挂model节点
	public Transform nextPetPosition;

	public UILabel evolveProcess;
	public UILabel crurSkillInfo;
	public UILabel nextSkillInfo;
	public UISprite petAvatar;

	public UISprite petNameSpriteNow;     //宠物当前名字
	public UISprite petNameSpriteNext;    //宠物未来名字
	private readonly string[] petSpriteName = new string[]{"cw_jinhuabaidi", "cw_jinhualandi","cw_jinhualvdi","cw_jinhuazidi","cw_jinhuachengdi"};
	
	public UILabel nameLabel1;
	public UILabel nameLabel2;
	
	void Awake()
	{
		GameEventDispatcher.addListener("ItemCountChangeEvent", OnFragmentAddEvent);
	}
	
	void OnEnable()
	{
		instance = this;
		// InitData must run first, because InitModel and InitUI depend on the pet it selects and
		// the data it caches.
		InitData();
		InitModel();
		InitUI();
	}

	void OnDestroy()
	{
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnFragmentAddEvent);
	}

	public void OnClose()
	{
		//back
		UIManager.instance.HidePanel(name);
		// If the check panel exists, it is told to refresh. DontRequireReceiver keeps SendMessage
		// from erroring when nothing there handles Refresh.
		if (UIManager.instance.GetPanel(CheckPetUI.Name) != null)
			UIManager.instance.GetPanel(CheckPetUI.Name).SendMessage("Refresh", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnEvolve()
	{
		// Reloads data so that petId and petEvolutionData match the currently selected pet before
		// evolving.
		InitData();
		Item item = PetManager.SharedPetManager().GetPetItem(petId);
		dealEvole();
	}
	private void dealEvole()
	{
		Item item = PetManager.SharedPetManager().GetPetItem(petId);
		evoResult = PetManager.SharedPetManager().PetEvolve(petId, EvoMode.Normal);
		
		// petEvolutionData was read before PetEvolve ran, so the tip reports the requirement of
		// the level being attempted.
		if (evoResult == EvoResult.InsufficientPet)
		{
			//碎片不足
            EvolveTipUI.Show(EvoleType.Evolue_Suipian, petEvolutionData.m_RequiredCount, petId, 1500);
		}
		else if (evoResult == EvoResult.NonQualified)
		{
			//强化球未达成
			EvolveTipUI.Show(EvoleType.Evolue_Level, petEvolutionData.m_RequiredLevel, petId, 1500);
		}
		else
		{
			//ok;
			AldeniaManager.instance.logSender.sendConsumeLog((int)ConsumeReason.ConsumeReason_pet_evolve, item.itemId);
			// After the consume log, which uses the item read before evolving, the whole panel is
			// rebuilt to show the new level.
			Refresh();
		}
	}
	
	public void OnSuperEvolve()
	{
		Item item = PetManager.SharedPetManager().GetPetItem(petId);
		// Evolution happens only in DealSuperEvolve, after the payment callback reports success. A
		// failed payment leaves the pet unchanged.
		PaymentManager.instance.StartOneUpgrade(-1,item.itemId,new CallBack_Void_BII(DealSuperEvolve));
	}
	public void DealSuperEvolve(bool result, int param1, int param2)
	{
		if (result == true)
		{
			evoResult = PetManager.SharedPetManager().PetEvolveToMax(petId);
			Refresh();
		}
	}
	
	public void Refresh()
	{
		InitData();
		InitModel();
		InitUI();
	}
	
	private void InitModel()
	{
		Destroy(nowModel);
		Destroy(nextModel);
		petId = PetManager.SharedPetManager().GetSelectedPetId();
		petAttribute = PetManager.SharedPetManager().GetPetAttribute(petId);
		nowModel = PetModelManager.SharedPetModelManager().GetUIPetModel(petId);
		nextModel = PetModelManager.SharedPetModelManager().GetUIPetModel(petId);

		if (nowModel)
		{
			nowModel.transform.parent = nowPetPosition;
			nowModel.transform.localPosition = Vector3.zero;
			nowModel.transform.localRotation = Quaternion.identity;
			nowModel.transform.localScale = new Vector3(1, 1, 1);  

			// Both models come from the same call, and the second is then switched to its
			// next-evolution look.
			nextModel.GetComponent<PetModelCtrl>().ShowNextModel();
			nextModel.transform.parent = nextPetPosition;
			nextModel.transform.localPosition = Vector3.zero;
			nextModel.transform.localRotation = Quaternion.identity;
			nextModel.transform.localScale = new Vector3(1, 1, 1);

		}
	}
	
	private void InitData()
	{
		petId = PetManager.SharedPetManager().GetSelectedPetId();
		petAttribute = PetManager.SharedPetManager().GetPetAttribute(petId);
		petEvolutionData = PetManager.SharedPetManager().GetNextPetEvoData(petId, petAttribute.m_EvoLevel);
		
		petItem = PetManager.SharedPetManager().GetItemById(petId + 31);
	}
	
	private void InitUI()
	{
		Debug.Log ("NOW LEVEL " + petAttribute.m_EvoLevel +" petAttribute.m_Config.m_MaxEvoLevel " + petAttribute.m_Config.m_MaxEvoLevel);
		InitLevelNormalUI();
		InitLevelMaxUI();
	}
	
	public void AddPetNum()
	{
		PetAttribute petAttribute = PetManager.SharedPetManager().GetPetAttribute(petId);
		Refresh();
	}
	
	private void InitLevelNormalUI()
	{
		for (int i = 0; i < nowQuality.Length; i++)
		{
			// Stars below m_EvoLevel are filled in both rows. The star at index m_EvoLevel is
			// empty now and filled next, if that index is at most m_Config.m_MaxLevel, and the
			// rest are empty. With m_EvoLevel 2 and five stars, indices 0 and 1 are filled, index
			// 2 goes from empty to filled, and 3 and 4 are empty.
			if (i < petAttribute.m_EvoLevel )
			{
				nowQuality [i].spriteName = "sj_shixing";
				nextQuality [i].spriteName = "sj_shixing";
			}
			else if (i < petAttribute.m_EvoLevel + 1 && i <= petAttribute.m_Config.m_MaxLevel)
			{
				nowQuality [i].spriteName = "sj_kongxing";
				nextQuality [i].spriteName = "sj_shixing";

			}
			else
			{
				nowQuality [i].spriteName = "sj_kongxing";
				nextQuality [i].spriteName = "sj_kongxing";
			}
		}
		
		petAvatar.spriteName = ItemManager.instance.GetItem((ItemID)petAttribute.m_Config.upgradeFragmentId).spriteName;
		// Name sprites are indexed by m_EvoLevel - 1, so evolution levels 1 to 5 map to the five
		// entries.
		petNameSpriteNow.spriteName = petSpriteName [petAttribute.m_EvoLevel - 1];
		
		// The buff bonus is shown as a percentage; for example, 0.5 becomes 50%.
		crurSkillInfo.text = petAttribute.GetBuffDescription() + (petAttribute.GetBuffBonus(petAttribute.m_EvoLevel) * 100) + "%\n" + petAttribute.GetSkillDescription() + "\n冷却时间" + petAttribute.GetSkillCD(petAttribute.m_EvoLevel) + "秒";
		nameLabel1.text = nameLabel2.text = petItem.name;
	}
	private void InitLevelMaxUI()
	{
		// Below the max evolution level, the next-level route and fragment progress are shown. At
		// max, only the max sprite is shown.
		if (petAttribute.m_EvoLevel < petAttribute.m_Config.m_MaxEvoLevel)
		{
			nextLevelObject.SetActive(true);
			maxLevelSprite.SetActive(false);
			evolveProcess.text = ItemManager.instance.GetItem((ItemID)petAttribute.m_Config.upgradeFragmentId).Count + "/" + petEvolutionData.m_RequiredCount;
			petNum.gameObject.SetActive(true);
			// Adding 0.0f forces float division, so 3 of 10 fragments fill 0.3 instead of the
			// integer result 0.
			petNum.fillAmount = ItemManager.instance.GetItem((ItemID)petAttribute.m_Config.upgradeFragmentId).Count / (petEvolutionData.m_RequiredCount + 0.0f);
			petNameSpriteNext.spriteName = petSpriteName [petAttribute.m_EvoLevel];
			nextSkillInfo.text = petAttribute.GetBuffDescription() + (petAttribute.GetBuffBonus(petAttribute.m_EvoLevel + 1) * 100) + "%\n" + petAttribute.GetSkillDescription() + "\n冷却时间" + petAttribute.GetSkillCD(petAttribute.m_EvoLevel + 1) + "秒";
		}
		else
		{
			nextLevelObject.SetActive(false);
			maxLevelSprite.SetActive(true);
		}
	}
	//	碎纸片更新
	public void OnFragmentAddEvent(object sender, GameEvent evt)
	{
		ItemCountChangeEvent fragEvt = (ItemCountChangeEvent)evt;
		ItemID id = fragEvt.itemId;
		
		Item item = ItemManager.instance.GetItem(id);
		// A change to any fragment redraws the progress section, using the pet data cached by the
		// last InitData.
		if (item.tag == "fragment")
		{
			InitLevelMaxUI();
		}
	}
}
