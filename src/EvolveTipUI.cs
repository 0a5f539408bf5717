/*
 * Evolution prompt panel that offers to pay for a missing evolution requirement. Show opens the
 * panel and then calls ShowPage on the static instance, which only Awake assigns, so the panel
 * must have woken first. ShowPage stores the type, pet and target level and picks a price config
 * by type. OnEvolve then spends coins or diamonds, or falls back to a money payment or a currency
 * purchase, and re-enters itself through OnBuyCurrencyResult or OnBuyPayResult. OKButtonClick
 * routes by type and then closes the panel.
 */
using UnityEngine;

public class EvolveTipUI : MonoBehaviour
{
	protected static EvolveTipUI instance;
	public UILabel info;
	private int targetLevel;
	private int petId;
	private EvoleType mType;
	public PayConfigItem payConfig;

	public static string Name = "EvolveTipPanel";

	public static void Show(EvoleType type, int targetLevel, int petId, int depth = 0)
	{
		UIManager.instance.ShowPanel(Name, depth);
		instance.ShowPage(type, targetLevel, petId);
	}
	
	public void ShowPage(EvoleType type, int targetLevel, int petId)
	{
		mType = type;
		this.petId = petId;

		this.targetLevel = targetLevel;

		int petEvoLevel = PetManager.SharedPetManager ().GetPetAttribute (petId).m_EvoLevel;
		switch (mType)
		{
		// The Normal type only sets the prompt text and loads no price config.
		case EvoleType.Evolue_Normal:
			OnFeedMaxLevel();
			break;
		case EvoleType.Evolue_Level:
			payConfig = PayConfigManager.getPayConfig(PetManager.SharedPetManager().GetPetAttribute(petId).GetOneKeyEvoPrice());
			break;
		case EvoleType.Evolue_Suipian:
			payConfig = PayConfigManager.getPayConfig(PetManager.SharedPetManager().GetPetAttribute(petId).GetEvoPriceId());
			break;
		}
	}
	
	void Awake()
	{
		instance = this;
	}
	
	public static EvolveTipUI GetInstance()
	{
		return instance;
	}
	
	public void OnClose()
	{
		UIManager.instance.HidePanel(Name);
	}
	
	string tipInfo = "";
	
	public void OnInsufficientPet()
	{
		UnityEngine.Debug.Log ("label change  over");
		// Currency priority is coin, then diamond, then money, which matches the order OnEvolve
		// charges in.
		if (payConfig.priceInCoin > 0) {
			tipInfo = "进化石需要达到" + targetLevel + "个，是否花费" + payConfig.priceInCoin + "金币一键进化";
		} else if (payConfig.priceInDiamond > 0) {
			tipInfo = "进化石需要达到" + targetLevel + "个，是否花费" + payConfig.priceInDiamond + "钻石一键进化";
		} else {
			tipInfo = "进化石需要达到" + targetLevel + "个，是否花费" + payConfig.priceInMoney + "元一键进化";
		}
		info.text = tipInfo;
	}
	
	public void OnNonQualified()
	{
		if (payConfig.priceInCoin > 0) {
			tipInfo = "宠物需要达到" + targetLevel + "级，是否花费" + payConfig.priceInCoin + "金币一键升级到" + targetLevel + "级";
		} else if (payConfig.priceInDiamond > 0) {
			tipInfo = "宠物需要达到" + targetLevel + "级，是否花费" + payConfig.priceInDiamond + "钻石一键升级到" + targetLevel + "级";
		} else {
			tipInfo = "宠物需要达到" + targetLevel + "级，是否花费" + payConfig.priceInMoney + "元一键升级到" + targetLevel + "级";
		}
		
		info.text = tipInfo;
	}
	
	public void OnFeedMaxLevel()
	{
		info.text = "宠物尚未进化，不能继续喂养，是否进化？";
	}
	
	/// <summary>
	/// 花费可以进化
	/// </summary>
	public void OnEvolve(bool force = false)
	{
		// Stays 0 when there is no coin or diamond price, for example with a money-only config.
		ItemID costItemId = 0;
		int costItemNum = 0;
		
		if (payConfig.priceInCoin > 0)
		{
			costItemId = ItemID.Coin;
			costItemNum = payConfig.priceInCoin;
		}
		else if (payConfig.priceInDiamond > 0)
		{
			costItemId = ItemID.Diamond;
			costItemNum = payConfig.priceInDiamond;
		}
		
		// The spend branch is skipped when there is no coin or diamond price unless force is set.
		// Force with no currency price applies the evolution without charging, as after
		// OnBuyPayResult reports a completed payment.
		if (costItemId > 0 || force)
		{
			if ((costItemId == 0 && force) || ItemManager.instance.UseItem(costItemId, costItemNum))
			{
				if (mType == EvoleType.Evolue_Level)
				{
					PetManager.SharedPetManager().CurPetLevelUpTo(targetLevel);
				}
				else if (mType == EvoleType.Evolue_Suipian)
				{
					PetManager.SharedPetManager().PetEvolve(petId, EvoMode.Advanced);
				}
				
				if (EvolveUI.instance)
				{
					EvolveUI.instance.Refresh();
				}
				
				return;
			}
		}
		
		// Reached when spending failed or there was nothing to spend. Suipian upgrades to
		// targetLevel + 1, while Level upgrades to targetLevel. Without a money price, the missing
		// currency is bought instead, and OnBuyCurrencyResult retries OnEvolve to spend it.
		if (payConfig.priceInMoney > 0f )
		{
			if (mType == EvoleType.Evolue_Level)
			{
				PaymentManager.instance.StartUpgrade(-1, targetLevel ,petId );
			}
			else if (mType == EvoleType.Evolue_Suipian)
			{
				PaymentManager.instance.StartUpgrade(-1, targetLevel  + 1, petId);

			}
		}
		else
		{
			PaymentManager.instance.StartBuyItem(-1,(int) costItemId,payConfig.priceInLess,new CallBack_Void_BII(OnBuyCurrencyResult));
		}
	}
	
	public void  OnBuyCurrencyResult(bool success, int param1, int param2)
	{
		if (success)
		{
			OnEvolve();
		}
	}
	
	public void OnBuyPayResult(bool success, int param1, int param2)
	{
		if (success)
		{
			OnEvolve(true);
		}
	}
	
	public void OKButtonClick()
	{
		int selectedPetId = PetManager.SharedPetManager().GetSelectedPetId();
		switch(mType)
		{
		case EvoleType.Evolue_Suipian:
			OnEvolve();
			break;
		case EvoleType.Evolue_Level:
			OnEvolve();
			break;
		case EvoleType.Evolue_Normal:
			UIManager.instance.ShowPanel(EvolveUI.name, 500);
			break;
		}


		// Runs for every type, so the tip closes even when OnEvolve has only started a payment.
		OnClose();
	}
}
