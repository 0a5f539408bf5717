/*
 * Shows one promotional offer described by pushMessage: it builds a model (3D role, pet, Spine,
 * card or weapon) under one of the anchor transforms, fills in price and button text, and routes
 * the buy button to the matching purchase or upgrade call. ShowPushItemUI is the entry point; Init
 * should set mPagePos first, since it is passed to the payment and logging calls. Awake stores the
 * component in the static instance and subscribes to item, level-difficulty, role-property and pet
 * events, which OnDestroy removes; the handlers rebuild the view or hide the button once the
 * offered item is obtained or maxed. pushMessage.pushType picks the branch in every switch.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
public class UI_CommonPushPanel : MonoBehaviour {
	private int roleId;
	/// <summary>
	/// Copied from pushMessage.itemIdOrDegree on each ShowPushItemUI; event handlers compare
	/// incoming IDs with it.
	/// </summary>
	private int pushItemId;
	private Item pushItem;
	public PushMessage pushMessage;
	public Transform rolePos;
	public Transform cardPos;
	public Transform weaponPos;
	public Transform petPos;
	public Transform spritePetPos;
	public Transform roleWeaponPos;
	/// <summary>
	/// Model currently shown; destroyed and rebuilt on every ShowPushItemUI.
	/// </summary>
	private GameObject pushModel;
	private WeaponDriver weaponDriver;
	private RolePropertyPrefab rpp;
	private PushCardUI cardModel;
	private PetAnimsCtrl petAni;
	private Spine.SkeletonAnimation skeAni;
	public UILabel PushDesLabel;
	public PriceItem pushPrce;
	/// <summary>
	/// Cached by RefreshPrice and read by OnPushBuyClick, so a price refresh must happen before a
	/// buy click.
	/// </summary>
	private int pushPriceId;
	public UILabel priceNum;
	public UISprite priceIcon;
	public UILabel btnLabel;
	public GameObject upgradeRoleTipLabel;
	public static UI_CommonPushPanel instance;
	public GameObject buyButton;
	public GameObject weaponQuality;
	public UISprite nowQuality;
	public UISprite nextQuality;
	public UILabel upgradeEquipLabel;
	private GameObject propertyUpgradeEffect;
	/// <summary>
	/// Set by Init and passed to payment, logging and the role-property prefab.
	/// </summary>
	private PayPos mPagePos;
	public TweenPosition buyTP;
    public void Init(PayPos pos)
    {
        mPagePos = pos;
    }
    /// <summary>
    /// 显示界面
    /// </summary>
	public void ShowPushItemUI()
	{
		pushItemId = pushMessage.itemIdOrDegree;
		roleId = GameDataManager.getCurrentRoleId ();
		// Fetched fresh on each call so Level reflects upgrades made since the last show.
		pushItem = ItemManager.instance.GetItem (pushItemId);
		
		// Removes the previous models so a rebuild does not stack them under the anchors.
		if(pushModel != null)
		{
			Destroy(pushModel);
		}
		
		if(propertyRoleModel!=null)
			Destroy(propertyRoleModel);

		if(pushMessage==null)
		{
			return;
		
		}
		
		// Push types with no case here create no model.
		switch(pushMessage.pushType)
		{
			case PushType.buyRole: case PushType.upgradeRole:
				CreateRoleModel();
				break;
			case PushType.buyEquipment: case PushType.upgradeEquipment:
				CreateEquipModel();
				break;
			case PushType.upgradeWeapon:
				CreateWeaponModel();
				break;
			case PushType.buyPet: case PushType.upgradePet:
				CreatePetModel();
				break;
			case PushType.levelDgeree:
			case PushType.vipUpgrade:
				CreateCardModel();
				break;
			case PushType.roleProperty:
				CreateRolePropertyModel();
				break;
			case PushType.buyRoleWeapon: 
			case PushType.upgradeRoleWeapon:
				CreateRoleWeaponModel ();	
				break;
		}
		// Price first so pushPriceId is current, then labels; the validation check below runs
		// after RefreshBtnAndLabel because that method reactivates buyButton.
		RefreshPrice ();
		RefreshBtnAndLabel ();
		
		//判断是否在审核环境     如果是审核环节不显示界面
		if(ModelLevelUIController.ModelLevelImpl.ShowValidateUI())
		{
			buyButton.SetActive(false);
			PushDesLabel.gameObject.SetActive(false);
		}
	}
    /// <summary>
    /// 如果购买该项功能
    /// 按钮和文字显示是什么显示
    /// </summary>
    private void RefreshBtnAndLabel()
	{
		// Resets every widget to its default on each call; each case below then enables only what
		// it needs, and buyTP restarts its tween from the start.
		buyButton.SetActive (true );
        upgradeRoleTipLabel.SetActive(false);
		PushDesLabel.text = pushMessage.positionDes;
		upgradeEquipLabel.gameObject.SetActive(false);
		weaponQuality.SetActive(false);
        if (buyTP != null)
        {
            buyTP.ResetToBeginning();
            buyTP.PlayForward();
        }

        if (GameDataManager.getCurrentChannel() == GameChannel.TDOActive)
        {
            buyButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
       
		switch(pushMessage.pushType)
		{
			case PushType.buyRole: case PushType.buyEquipment: case PushType.levelDgeree:
				btnLabel.text = "领取";
				break;
			case PushType.upgradeRole:
				// The upgrade offer stays only while the role is below max level; otherwise the
				// button is hidden.
				if(pushItem.Level < RoleManager.instance.GetRoleMaxLevel())
				{
					upgradeRoleTipLabel.SetActive(true);
					btnLabel.text = ButtonText.OneKeyUpgradeRole;
                    
				}
				else
				{
					buyButton.SetActive(false);
				}
				break;
			case PushType.upgradeEquipment:
				if(pushItem.Level < EquipmentManager.instance.EquipMaxLeve)
				{
					upgradeEquipLabel.gameObject.SetActive(true);
					// Shows the damage gain the equipment config gives for the current level.
					upgradeEquipLabel.text = "威力+" + EquipmentManager.instance.GetEquipConfig(pushItemId).GetDemageAdd(pushItem.Level);
					btnLabel.text = ButtonText.OneKeyUpgradeEquipMent;
				}
				else
				{
					buyButton.SetActive(false);
				}
				break;
			case PushType.upgradeWeapon:
				if(!UIWeaponManager.instance.IsCurWeaponMaxEvoLevel())
				{
					weaponQuality.SetActive(true);
					// Current quality uses Level - 1 and next uses Level; e.g. level 3 shows
					// sprites 2 and 3.
					nowQuality.spriteName = UIWeaponManager.instance.GetQualitySprite(pushItem.Level - 1);
					nextQuality.spriteName = UIWeaponManager.instance.GetQualitySprite(pushItem.Level);
					btnLabel.text = ButtonText.OneKeyUpgradeWeapon;
				}
				else
				{
					buyButton.SetActive(false);
				}
				break;
			case PushType.buyPet:
				btnLabel.text = "领取";
				// The claim button shows only while the pet is not owned (count 0 or less).
				buyButton.SetActive(ItemManager.instance.GetItem(pushItemId).Count <= 0);
				break;
			case PushType.upgradePet:
				PetAttribute petAttr = PetManager.SharedPetManager ().GetPetAttribute (pushItemId);
				if (petAttr.m_EvoLevel >= petAttr.GetMaxEvoLevel ()) {
					buyButton.SetActive (false);
				} else {
					btnLabel.text = "一键进化";
				}
				break;
			case PushType.vipUpgrade:
				btnLabel.text = "领取";
				break;
            case PushType.roleProperty:
                btnLabel.text = "升级属性";
                break;
            case PushType.buyRoleWeapon:
                btnLabel.text = "领取";
                buyButton.SetActive(ItemManager.instance.GetItem(pushItemId).Count <= 0);
                break;
            case PushType.upgradeRoleWeapon:
                if (RoleWeaponManager.instance.CurWeaponCanEvo(pushItemId))
                {
                    weaponQuality.SetActive(true);
                    // Below level 6 one sprite pair is shown; from level 6 on, the other pair.
                    if (pushItem.Level < 6)
                    {
                        nowQuality.spriteName = "pt_bji";
                        nextQuality.spriteName = "pt_aji";
                    }
                    else
                    {
                        nowQuality.spriteName = "pt_aji";
                        nextQuality.spriteName = "pt_sji";
                    }
                    btnLabel.text = "一键进化";
                }
                else
                {
                    buyButton.SetActive(false);
                }
                break;
		}
		// Runs last so its text overrides the labels set above.
		validateUI ();
	}

	/// <summary>
	/// 在审核环境下   显示的 购买文字或者解锁文字！    
	/// </summary>
	private void validateUI()
	{
		// Changes text only when ShowValidateUI is true and a price exists; a price ID of 0 or
		// below (e.g. -1 for roleProperty) leaves the labels alone.
		bool validateFlag = ModelLevelUIController.ModelLevelImpl.ShowValidateUI();
		
		int priceId = GetPriceID();
		
		PayPrice price = null;

		if (priceId > 0)
			price = PayTools.GetPrice(priceId);
		
		if(validateFlag)
		{
			if(price!=null)
			{
				// RMB prices show the amount on the button; other pay types get a generic buy
				// label, and only RMB prices rewrite the description below.
				btnLabel.text = price.payType == PayType.RMB?price.payNum+"元购买":"购买";
				
				if(price.payType == PayType.RMB)
				{
					
					switch(pushMessage.pushType)
					{
						case PushType.buyRole: case PushType.buyEquipment: case PushType.levelDgeree:
							PushDesLabel.text = "购买"+ItemManager.instance.GetItem(pushItemId).name;
							break;
						case PushType.upgradeRole: 
							PushDesLabel.text = "一键满级";
							break;
						case PushType.upgradeEquipment: 
							PushDesLabel.text = "一键满级";
							break;
						case PushType.upgradeWeapon: 
							PushDesLabel.text = "一键进化";
							break;
						case PushType.buyPet:
							PushDesLabel.text = "购买"+ItemManager.instance.GetItem(pushItemId).name;
							break;
						case PushType.upgradePet: 
							PushDesLabel.text = "一键进化";
							break;
						case PushType.vipUpgrade:
							// Three tiers: level 0 or below, level 1, and 2 or higher each get
							// their own prefix.
							int vipTempLv = VipManager.instance.getVipLevel();
							string vipDesStr = "";
							if (vipTempLv <= 0) {
								vipDesStr = "黄金";
							}  else if (vipTempLv == 1) {
								vipDesStr = "白金";

							} else {
								vipDesStr = "钻石";

							}
							PushDesLabel.text =vipDesStr+ItemManager.instance.GetItem(pushItemId).name;
							break;
						case PushType.roleProperty:
							PushDesLabel.text ="升级人物";
							break;
						case PushType.buyRoleWeapon: 
                            PushDesLabel.text = "购买" + ItemManager.instance.GetItem(pushItemId).name;
							break;
						case PushType.upgradeRoleWeapon: 
							PushDesLabel.text ="一键进化";
							break;
					}
				}
			}


		}
	}

	/// <summary>
	///  刷新价格
	/// </summary>
	public void RefreshPrice()
	{
		pushPriceId = GetPriceID ();
		// Difficulty and VIP offers hide the price widget; every other type shows it.
		if (pushMessage.pushType == PushType.levelDgeree || pushMessage.pushType == PushType.vipUpgrade) {
			pushPrce.gameObject.SetActive (false);
		} else {
			pushPrce.gameObject.SetActive (true);
		}
		// Any ID of 0 or above goes to PayTools; only roleProperty returns -1 and takes the branch
		// below.
		if(pushPriceId > -1)
		{
			PayPrice price = PayTools.GetPrice(pushPriceId);
			pushPrce.Refresh(price);
		}
		else
		{
            //如果是升级角色属性  priceId将无法获取  只能单独设置
			Item priceItem = RolePropertyManager.instance.GetRoleProperty(roleId).GetRoleProperty(pushItemId).GetPriceItem();
			int upgradeCount = RolePropertyManager.instance.GetRoleProperty(roleId).GetRoleProperty(pushItemId).upgradeCount;
			priceNum.text = priceItem.Count.ToString();
			priceIcon.gameObject.SetActive(true);
			priceIcon.spriteName = priceItem.spriteName;
			
		}
	}

	/// <summary>
	/// 下载玩具
	/// </summary>
	public void DownLoadPet()
	{
		// Acts only when the pet's model is not yet loaded; with no connection it shows an alert.
		if(!PetModelManager.SharedPetModelManager ().IsLoadPetModel(pushItemId))
		{
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                UIManager.instance.showAlertTip("网络未连接");
            }
            else
            {
                // When OpenEgg returns false the download panel is opened instead; on success
                // OnDownLoadPetResult closes that panel and rebuilds the view.
                if (!PetRewardManager.SharedPetRewardManager().OpenEgg(pushItemId, OnDownLoadPetResult))
                {
                    ModelLevelUIController.ModelLevelImpl.ShowDownloadPetPanel(pushItemId, 500);
                }
            }
		}
	}
	
    /// <summary>
    /// 下载玩具的结果
    /// </summary>
	void OnDownLoadPetResult()
	{
        UIManager.instance.HidePanel("DownloadPetPanel");
		ShowPushItemUI ();
	}

	/// <summary>
	/// 获取对应推荐内容的priceid
	/// </summary>
	/// <returns>The price I.</returns>
	public int GetPriceID()
	{
		// Each type reads its own pay config; roleProperty returns -1 to mean no pay config, and
		// an unmatched type returns 0.
		switch(pushMessage.pushType)
		{
			case PushType.buyRole:
				return RoleManager.instance.getRoleAttr(pushItemId).unlockPayConfigId;
			case PushType.upgradeRole:
				return RoleManager.instance.getRoleAttr(pushItemId).oneKeyUpgradePrice;
			case PushType.buyEquipment:
				return EquipmentManager.instance.GetEquipConfig(pushItemId).priceID;
			case PushType.upgradeEquipment:
				return EquipmentManager.instance.GetEquipConfig(pushItemId).oneKeyPriceID;
			case PushType.upgradeWeapon:
				return UIWeaponManager.instance.GetWeaponOneKeyEvoPrice(pushItem.itemId,pushItem.Level);
			case PushType.buyPet:
				return PetManager.SharedPetManager().GetPetAttribute(pushItemId).m_Config.payConfigId;
			case PushType.upgradePet: 
				return PetManager.SharedPetManager().GetPetAttribute(pushItemId).GetOneKeyEvoPrice();
			case PushType.vipUpgrade:
				return VipManager.instance.GetVipUpgradePrice();
			case PushType.levelDgeree:
				return pushMessage.priceId;
			case PushType.buyRoleWeapon:
				return RoleWeaponManager.instance.GetWeaponConfigById(pushItemId).UnlockPayConfigId;
			case PushType.upgradeRoleWeapon:
				return RoleWeaponManager.instance.GetWeaponConfigById(pushItemId).GetOneKeyEvoPrice();
			case PushType.roleProperty:
				return -1;
		}
		return 0;
	}

	/// <summary>
	/// 创建人物模型
	/// </summary>
	private void CreateRoleModel()
	{
		pushModel = RoleManager.instance.getRoleModel(pushMessage.itemIdOrDegree);
		// The model is reparented to rolePos with its local transform reset, then moved with all
		// children to the UI layer.
		pushModel.transform.parent = rolePos;
		pushModel.transform.localPosition = Vector3.zero;
		pushModel.transform.localRotation = Quaternion.identity;
		pushModel.transform.localScale = Vector3.one;

        NGUITools.SetChildLayer(pushModel.transform, LayerMask.NameToLayer("UI"));

		
		UIAnimatorControl uiAni = pushModel.AddComponent<UIAnimatorControl>();
        uiAni.PlaySelect(pushItemId - 100, true, true, false);
	}


	/// <summary>
	/// 创建卡牌的模型
	/// </summary>
	private void CreateCardModel()
	{
		// NGUITools.AddChild parents the card under cardPos; cardModel set here is later used by
		// the VIP and level-difficulty handlers.
		pushModel = NGUITools.AddChild(cardPos.gameObject, ModelLevelManager.instance.GetCardPrefab());

        NGUITools.SetChildLayer(pushModel.transform, LayerMask.NameToLayer("UI"));

        
		cardModel = pushModel.GetComponent<PushCardUI>();
		cardModel.RefreshCard(pushMessage);
	}
	
	/// <summary>
	/// 创建装备模型
	/// </summary>
	public void CreateEquipModel()
	{
		pushModel = EquipmentManager.instance.GetEquipModel(pushItemId, cardPos);
	}
	
	/// <summary>
	/// 创建武器模型
	/// </summary>
	public void CreateWeaponModel()
	{
		pushModel = UIWeaponManager.instance.GetWeaponDriverModel(weaponPos);
		weaponDriver = pushModel.GetComponent<WeaponDriver>();
		weaponDriver.PlayAni(pushItemId);
	}
	
	
	private void CreatePetModel()
	{
		// Clears both pet anchors, since the previous pet may sit under either.
		spritePetPos.DeleteAllChild ();
		petPos.DeleteAllChild ();
        // Item 31 uses a pet model with PetAnimsCtrl; every other pet uses a Spine skeleton.
        if (pushItemId == 31)
        {
            pushModel = PetModelManager.SharedPetModelManager().GetPetModel(pushItemId, ModelType.NONE);
            petAni = pushModel.GetComponent<PetAnimsCtrl>();
			pushModel.transform.parent = petPos;
		
			pushModel.transform.localPosition = Vector3.zero;
			pushModel.transform.localRotation = Quaternion.identity;
			pushModel.transform.localScale = Vector3.one;

            if (petAni != null)
            {
                petAni.PlayUpgrade(pushItemId);
            }
        }
        else
        {
            pushModel = PetModelManager.SharedPetModelManager().getPetSpine(pushItemId);
            pushModel.transform.parent = spritePetPos;

            pushModel.transform.localPosition = Vector3.zero;
            pushModel.transform.localRotation = Quaternion.identity;
            pushModel.transform.localScale = Vector3.one;
            skeAni = pushModel.GetComponent<Spine.SkeletonAnimation>();
            // Item 33 loops a different idle animation name from the other Spine pets.
            if (pushItemId == 33)
            {
                skeAni.state.SetAnimation(0, "daiji2", true);
            }
            else
            {
                skeAni.state.SetAnimation(0, "daiji", true);
            }
        }

		
	}

	/// <summary>
	/// 创建角色武器
	/// </summary>
	private void CreateRoleWeaponModel()
	{
		// Clears the previous weapon before adding the new one.
		roleWeaponPos.DeleteAllChild ();
		pushModel = RoleWeaponManager.instance.GetWeaponModelById (pushItemId);
		pushModel.transform.parent = roleWeaponPos;
		pushModel.transform.ResetTransform ();
		
	}
	
	
	
	GameObject propertyRoleModel;
	/// <summary>
	/// 创建人物属性推荐模型
	/// </summary>
	public void CreateRolePropertyModel()
	{
		// Two models: the property prefab under cardPos and a second model of the current role
		// under rolePos, kept in propertyRoleModel so ShowPushItemUI can destroy it too.
		pushModel = RolePropertyManager.instance.GetRolePropertyPrefab(cardPos);
		rpp = pushModel.GetComponent<RolePropertyPrefab>();
		rpp.propertyId = pushMessage.itemIdOrDegree;
		rpp.Init(GameDataManager.getCurrentRoleId(),rpp.propertyId,this.mPagePos);
		
		propertyRoleModel = RoleManager.instance.getRoleModel(GameDataManager.getCurrentRoleId());
		propertyRoleModel.transform.parent = rolePos;
		
		propertyRoleModel.transform.localPosition = Vector3.zero;
		propertyRoleModel.transform.localRotation = Quaternion.identity;
		propertyRoleModel.transform.localScale = Vector3.one;

        NGUITools.SetChildLayer(propertyRoleModel.transform, LayerMask.NameToLayer("UI"));

		VipManager.instance.PlayUISelect(propertyRoleModel);

	
	}

    /// <summary>
    /// 创建属性皇冠效果
    /// </summary>
	public void CreateRolePropertyEffect()
	{
		// Created at most once per panel; when RolePropertyPanel exists and is active nothing is
		// added, but a missing panel does not block creation.
		if(propertyUpgradeEffect == null)
		{
			GameObject ppPanel =UIManager.instance.GetPanel("RolePropertyPanel");
		    
			if(ppPanel != null)
		    
			if(ppPanel.activeSelf)
			{
				return;
			}

			propertyUpgradeEffect =NGUITools.AddChild (rolePos.gameObject, ModelLevelManager.instance.GetRolePropertyEffect());
		}
	}

	/// <summary>
	/// 购买推荐的内容
	/// </summary>
	public void OnPushBuyClick()
	{
		// Uses pushPriceId cached by the last RefreshPrice.
		switch(pushMessage.pushType)
		{
			case PushType.buyRole:
				PayTools.BuyItem(pushItemId,pushPriceId,1,mPagePos,OnBuyRoleResult);
				break;
			case PushType.buyEquipment: 
				PayTools.BuyItem(pushItemId,pushPriceId,1,mPagePos);
				break;
			case PushType.upgradeRole:
				// Level 5 is the cap checked here; the pay intent is logged before the one-key
				// upgrade, whose result goes to UpgradeMaxResult.
				if (pushItem.Level >= 5)
				{
					UIManager.instance.showAlertTip("已满级");
				}
				else
				{
                    LogSender.SaveIntentPayInfo(PayReason.ONEKEY_UPGRADE, pushItemId, 5, -1,mPagePos,"");
                    PayTools.UpgradeMaxLevel(pushItemId, 5, pushPriceId, UpgradeMaxResult);
				}
				break;
			case PushType.upgradeEquipment:
				if (pushItem.Level >= 5)
				{
					UIManager.instance.showAlertTip("已满级");
				}
				else
				{
                    LogSender.SaveIntentPayInfo(PayReason.ONEKEY_UPGRADE, pushItemId, 5, -1,mPagePos,"");
                    PayTools.UpgradeMaxLevel(pushItemId, 5, pushPriceId, null);
				}
				break;
			case PushType.upgradeWeapon:
                LogSender.SaveIntentPayInfo(PayReason.ONKEY_WEAPONEVOLUTION, pushItemId, UIWeaponManager.instance.GetWeaponMaxEvoLevel(), -1, mPagePos, "");
                UIWeaponManager.instance.OnBuyOneKeyEvole(pushItemId,mPagePos);
				break;
			case PushType.buyPet:
				PayTools.BuyItem(pushItemId,pushPriceId,1,mPagePos);
				break;
			case PushType.upgradePet:
                PetAttribute petatt = PetManager.SharedPetManager().GetPetAttribute(pushItemId);
                Item thisPetItem = ItemManager.instance.GetItem(pushItemId);
                LogSender.SaveIntentPayInfo(PayReason.ONEKEY_UPGRADE, pushItemId, thisPetItem.Level, petatt.GetEvoTargetLevel(petatt.m_EvoLevel), mPagePos, "");
                petatt.OneKeyUpgradePet(mPagePos);
				break;
			case PushType.vipUpgrade:
				if (!VipManager.instance.hasNextLevel())
				{
					UIManager.instance.showAlertTip("已满级");
				}
				else
				{
                    // Logs the next VIP level (current + 1) as the target.
                    LogSender.SaveIntentPayInfo(PayReason.ONEKEY_UPGRADE, pushItemId, pushItem.Level + 1, -1,mPagePos,"");
					VipManager.instance.OnUpgradeVip();
				}
				break;
			case PushType.levelDgeree:
				LogSender.SaveIntentPayInfo(PayReason.DEGREE_BUY, (int)SpecialItemID.关卡难度降低, 1, -1, this.mPagePos,"");
				//购买关卡难度
				PayPrice pp = PayTools.GetPrice(pushPriceId);
				
				// A COIN price is taken straight from the player's items; when that fails,
				// StartBuyItem buys lessBuyNum of the currency and LessCurrencyResult reruns this
				// branch on success.
				if (pp.payType == PayType.COIN)
				{
					if(ItemManager.instance.UseItem(pp.itemId,pp.payNum))
					{
						
						//发送购买成功消息
						ModelLevelManager.instance.BuyCurLvelDegree(pushMessage.itemIdOrDegree);
					}
					else
					{
						PaymentManager.instance.StartBuyItem(-1, pp.itemId, pp.lessBuyNum, LessCurrencyResult);
					}
				}
				else
				{
					// Other pay types only log an error and buy nothing.
					Debug.LogError("这个关卡的价格不是使用金币钻石");
				}
				
				
				break;
			case PushType.roleProperty:
				// The result comes back through RolePropertyUpgradeEvent, handled by
				// OnRolePropertyUpgradeEvent.
				RolePropertyManager.instance.UpgradeProperty(roleId,pushItemId,mPagePos);
				break;
			case PushType.buyRoleWeapon:
				PayTools.BuyItem(pushItemId,pushPriceId,1,mPagePos);
				break;
			case PushType.upgradeRoleWeapon:
                if (!RoleWeaponManager.instance.CurWeaponCanEvo(pushItemId))
                {
                    UIManager.instance.showAlertTip("已满级");

                }
                else
                {
                    int targetLevel = RoleWeaponManager.instance.GetEvoTargetLevel(pushItemId);
                    LogSender.SaveIntentPayInfo(PayReason.ONKEY_WEAPONEVOLUTION, pushItemId, pushItem.Level, targetLevel, mPagePos, "");
                    RoleWeaponManager.instance.OneKeyUpgradeWeapon(pushItemId);
                }
				break;				
		}
	}
	
	public void OnBuyVipResult(bool result,int param1,int param2)
	{
		if (result)
		{
			VipManager.instance.levelUp();
		}
	}
	
	public void LessCurrencyResult(bool result, int num, int cid)
	{
		if(result)
		{
			// Retries the whole click, now with the bought currency.
			OnPushBuyClick();
		}
	}

	void OnBuyRoleResult(bool result)
	{
		if(result)
		{
			// After a role purchase succeeds, the one-key upgrade offer for that role follows.
			ModelLevelUIController.ModelLevelImpl.ShowPushOneKeyPanel(pushItemId);
		}
	}
	
	/// <summary>
	/// 一键升级成功之后    装备和角色加5000 战力值（战力值暂时可以没有）
	/// </summary>
	/// <param name="result">If set to <c>true</c> result.</param>
	private void UpgradeMaxResult(bool result)
	{
		// On success the role's equipment item gains one and the role's fight value rises by 5000
		// at once.
		if (result) {
			int id=EquipmentManager.instance.GetEquipidByRole (roleId);
			ItemManager.instance.AddItem(id,1);
			RolePropertyManager.instance.GetRoleProperty(roleId).AddFightValueImmediate(5000);
		}
	}
	void Awake()
	{
		// The static instance points at the most recently awakened panel.
		instance = this;
		GameEventDispatcher.addListener("ItemUpgradeEvent",OnItemUpgradeEvent);
		GameEventDispatcher.addListener("ItemCountChangeEvent",OnItemUnlockEvent);
		GameEventDispatcher.addListener("UI_LevelDegreeBuyEvent",OnLvelDegreeEvent);
		GameEventDispatcher.addListener("RolePropertyUpgradeEvent", OnRolePropertyUpgradeEvent);
		GameEventDispatcher.addListener("PetUpgradeChangeEventTag",PetUpgradeCountChangeEvent);
	}

	void OnDestroy()
	{
		GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.removeListener("ItemCountChangeEvent",OnItemUnlockEvent);
		GameEventDispatcher.removeListener("UI_LevelDegreeBuyEvent",OnLvelDegreeEvent);
		GameEventDispatcher.removeListener("RolePropertyUpgradeEvent", OnRolePropertyUpgradeEvent);
		GameEventDispatcher.removeListener("PetUpgradeChangeEventTag",PetUpgradeCountChangeEvent);
	}

	/// <summary>
	/// 装备或者角色升级
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="evt">Evt.</param>
	public void OnItemUpgradeEvent(object sender, GameEvent evt)
	{
		// Events are ignored while the panel is hidden.
		if (!this.gameObject.active)
			return;
		
		ItemUpgradeEvent itemUpgradeEvent = (ItemUpgradeEvent)evt;
		int itemID=(int)itemUpgradeEvent.itemId;
		if(itemID == pushItemId)
		{
			// At max VIP the card is marked as obtained and the button hidden without a rebuild.
			if (pushItemId == (int)ItemID.VIP)
			{	
				if(! VipManager.instance.hasNextLevel())
				{
					cardModel.ShowIsGet();
					cardModel.ShowCardBuy();
					buyButton.SetActive(false);
					return ;
				}
			}
			else if(pushItem.tag == "role")
			{
				UIManager.instance.showAlertTip(pushItem.name+"变得更强大了");
				// At max role level the button and tip are hidden and no rebuild follows.
				if (RoleManager.instance.GetRoleLevel(pushItemId) >= RoleManager.instance.GetRoleMaxLevel() )
				{
					buyButton.SetActive(false);
					upgradeRoleTipLabel.SetActive(false);
					return ;
				}
			}
			else if(pushItem.tag == "equip")
			{
				if(EquipmentManager.instance.IsCruEquipMaxLevel())
				{
					buyButton.SetActive(false);
					upgradeEquipLabel.gameObject.SetActive(false);
					return ;
				}
			}
            else if (pushItem.tag == "roleWeapon")
            {
                // A role weapon always falls through to ShowPushItemUI, whose RefreshBtnAndLabel
                // decides the button again.
                UIManager.instance.showAlertTip("武器已进化");
                if (!RoleWeaponManager.instance.CurWeaponCanEvo(pushItemId))
                {
                    buyButton.SetActive(false);
                }
            }
			// Otherwise rebuilds the whole view for the new level.
			ShowPushItemUI();
		}
	}

	public void OnRolePropertyUpgradeEvent(object sender, GameEvent evt)
	{
		if (!this.gameObject.activeSelf || ! this.gameObject.activeSelf)
			return;
		UI_RolePropertyUpgradeEvent upgradeEvent = (UI_RolePropertyUpgradeEvent)evt;
		if(upgradeEvent.propertyId == pushItemId)
		{
			RefreshPrice();
			RefreshBtnAndLabel();
			rpp.Init(GameDataManager.getCurrentRoleId(),rpp.propertyId,this.mPagePos);
			RolePropertyConfig rpc = RolePropertyManager.instance.GetRoleProperty(roleId);
			float val = rpc.GetPropertyAdd(pushItemId);
			string propertyName = rpc.GetPropertyName(pushItemId);
			string des;
			// Property 0 shows the raw value; property 2 shows a whole percent, where the 0.01
			// nudge keeps a product like 14.9999 from truncating to 14.
			if(upgradeEvent.propertyId == 0)
			{
				des = val.ToString();
			}
			else if(upgradeEvent.propertyId == 2)
			{
				des = ((int)(val * 100f + 0.01)).ToString()+ "%";
			}
			else
			{
				// Others show thousandths as a one-decimal percent: 0.025 gives 25 → "2.5%", and
				// 0.005 gives 5 → "05" → "0.5%".
				des = ((int)(val * 1000)).ToString();
				if (des.Length == 1)
				{
					des = des.Insert(des.Length - 1, "0");
				}
				des = des.Insert(des.Length-1,".")+"%";
			}
			UIManager.instance.showAlertTip(propertyName + "增加了"+des);
			// Crown effect, added only once per panel.
			CreateRolePropertyEffect();//property 升级后需求增加的特效
			
		}
	}
	public void PetUpgradeCountChangeEvent(object sender, GameEvent evt){
		if (!this.gameObject.active)
			return;
		// Any pet upgrade event rebuilds the view while the panel is shown.
		ShowPushItemUI();
		
	}
	
	/// <summary>
	/// 装备或者角色解锁
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="evt">Evt.</param>
	public void OnItemUnlockEvent(object sender, GameEvent evt)
	{
		if (!this.gameObject.active)
			return;
		ItemCountChangeEvent unlockEvent = (ItemCountChangeEvent)evt;
		ItemID itemId = unlockEvent.itemId;
		Item item = ItemManager.instance.GetItem(itemId);
		// When the offered item's count changes (other than in a role-property offer), the button
		// is hidden; VIP, GOLD and EnergySilver changes raise no alert.
		if(item.itemId == pushItemId && pushMessage.pushType != PushType.roleProperty)
		{
			buyButton.SetActive(false);
			if (itemId != ItemID.VIP && itemId != ItemID.GOLD && itemId != ItemID.EnergySilver)
			{
				UIManager.instance.showAlertTip("恭喜你获得"+item.name);
			}
		}

		
		// While a pet is offered, any pet gaining count triggers the model download check and hides
		// the button, even when it is not the pushed pet; a role weapon likewise beside a role weapon.
		if(item.tag == "pet" && pushItem.tag == "pet")
		{
			// DownLoadPet does nothing when the pet's model is already loaded.
			DownLoadPet();
			buyButton.SetActive(false);
		}
		
		if(item.tag == "roleWeapon" && pushItem.tag == "roleWeapon")
		{
			buyButton.SetActive(false);
		}
	}

    public void OnLvelDegreeEvent(object sender,GameEvent evt)
    {
        // Only difficulty offers react; cardModel was set by CreateCardModel for this push type.
        if (pushMessage.pushType == PushType.levelDgeree)
        {
            UI_LevelDegreeBuyEvent be = (UI_LevelDegreeBuyEvent)evt;
            if (be.levelId == pushItemId)
            {
                buyButton.SetActive(false);

                cardModel.ShowIsGet();
                cardModel.ShowCardBuy();
                UIManager.instance.showAlertTip("关卡难度已降低");

            }
        }
    }
}
