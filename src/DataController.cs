/*
 * Acts as a persistent hub for the game. On Awake it keeps itself across scene loads and listens
 * for item count changes. On Start it initializes the data, payment, pet, role, VIP, equipment,
 * task and gift managers and hooks the login and payment results. Several flags combine a local
 * test override with server parameters read through ServerData to choose purchase wording and UI
 * variants. Gift card item changes become bulk grants of roles, equipment, pets, weapons or
 * currency. It also keeps comma-separated item id lists in player storage, written by
 * DealUpgradeItemIdData and read back newest first by GetUpgradeItemId, and formats prices as
 * Chinese numerals.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GMGSDK;
using OpenEgg;

/// <summary>
/// Implements UIInf and registers itself with AldeniaManager in Start, so that manager calls back
/// into its panel and alert methods.
/// </summary>
public class DataController : MonoBehaviour, UIInf {
    /// <summary>
    /// Assigned in Awake; other classes such as UIWeaponGiftPanel reach this object through it.
    /// </summary>
    public static DataController instance;
    /// <summary>
    /// Awake writes this value to the "current_version" key whenever the stored value differs.
    /// </summary>
    public const int CurVerCode = 2;

    public UIAtlas itemsAtlas;

    [DortanorInspectorLabel("是否开始测试规范")]
    public bool          Is_TestGift          = false;
    [DortanorInspectorLabel("测试规范，是否规范")]
    public bool          Is_Standard          = true; 
    /// <summary>
    /// Filled in Start from the "lottery" config; it is static, so every reader shares the same
    /// list.
    /// </summary>
    public static System.Collections.Generic.List<LotteryItem> lotteryItems = new System.Collections.Generic.List<LotteryItem>();

    /// <summary>
    /// Read only by the testChinese context menu entry.
    /// </summary>
    public float testPrice = 0f;

    /// <summary>
    /// GetButtonWord, AddButtonWord and OperatorParamBool are all derived from this result, so the
    /// test flags switch all three together.
    /// </summary>
    public bool UseValidateUI(bool _isGift = false)
    {
        if(Is_TestGift)
        {
            return Is_Standard;
        }
        return AldeniaManager.instance.aldeniaSDK.UseValidateUI(_isGift);
    }

    public string GetButtonWord(bool _isGift = false)
    {
        if(UseValidateUI(_isGift))
        {
            return "购 买";
        }
        return "获 取";
    }
    public string AddButtonWord(bool _isGift = false)
    {
        if(UseValidateUI(_isGift))
        {
            return "购买";
        }
        return "";

    }

    public bool OperatorParamBool(bool _isGift = false)
    {
        if(UseValidateUI(_isGift))
        {
            return true;
        }
        return false;

    }

    public bool IsOperator()
    {
        return AldeniaManager.instance.aldeniaSDK.isOperators();
    }

    public bool IsShowPushInResult()
    {
        return (ServerData.GetIntParam("IsPushInResult",0) == 1);
    }


    /// <summary>
    /// Note the polarity: a missing or zero SmallBtUI parameter yields true, and any other value
    /// yields false.
    /// </summary>
    public bool IsSmallBtnUI()
    {
        if(Is_TestGift)
        {
            return Is_Standard;
        }

        return ( ServerData.GetIntParam("SmallBtUI",0) == 0);
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        // The stored version is rewritten only when it differs; for example, a stored 0 or a
        // missing entry is replaced by 2.
        int versionNumber = PlayerUtils.GetInt("current_version", 0);
        if (versionNumber != CurVerCode)
        {
            PlayerUtils.Save("current_version", CurVerCode);
        }
        // Paired with the removal in OnDestroy, so a destroyed instance no longer receives these
        // events.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
    }

    /// <summary>
    /// Records the chosen role, the pet currently on the boat and both of their levels. A missing
    /// pet item stores level 0, but the role item must exist because its fields are read directly.
    /// </summary>
    public void SaveGameData(int roleId)
    {
        Item playerItem = ItemManager.instance.GetItem(roleId);
        GameDataManager.setVal(G_DataType.ROLE, playerItem.itemId);
        GameDataManager.setVal(G_DataType.ROLE_PET_ITEM_ID, PetManager.SharedPetManager().m_OnBoatPetId);
        GameDataManager.setVal(G_DataType.ROLE_LEVEL, playerItem.Level);
        Item petItem = ItemManager.instance.GetItem(PetManager.SharedPetManager().m_OnBoatPetId);
        GameDataManager.setVal(G_DataType.PET_LEVEL, petItem == null ? 0 : petItem.Level);
        LTUIInterface.instance.SelectRole(playerItem.itemId);
    }


    void Start()
    {
        Input.multiTouchEnabled = false;
        GameDataManager.Initialize();

        PaymentManager.instance.RegisterCallBack(new OnPaymentCallBackImpl());
        PaymentManager.instance.RegisterCostCurrencyCallback(new OnCostCurrencyListenerImpl());
        PaymentManager.instance.SetPaymentListener(new OnStartPayListenerImp());
        PetManager.SharedPetManager().Initialize(new PetInfImpl());

        AldeniaSDK.OnChannelLoginListener += OnLogin;

        RoleManager.instance.Initialize();
        PayConfigManager.Initialize();
        OpenEggManager.Instance.Initialize(new OpenEggInfImpl());
        ModelLevelManager.instance.Initialize();
        ModelLevelUIController.ModelLevelImpl = new LevelModelInterface();

        // The static list is passed by ref so the loader can assign it.
        FileUtil.loadConfig<System.Collections.Generic.List<LotteryItem>>("lottery", ref lotteryItems);

        VipManager.instance.Initialize();

        AldeniaManager.instance.RegisterUIInf(this);
        
        StoryManager.instance.Initialize();

        VipManager.instance.SetVipInf(new VipImp());

        UIAssistToolsManager.Instance.SetUIInterface(new UIAssistInf());

        EquipmentManager.instance.Initialize();

        RolePropertyManager.instance.Initialize();
        UIPushManager.instance.Initialize();

        UITaskManager.instance.Initialize();
        ElectricManager.instance.Initialize();

        UIActivityManager.Instance.LoadLoginConfig();

        // Activity setup waits until the SDK reports its package list, while the login config
        // above is loaded at once.
        AldeniaSDK.OnGotPackageListData += delegate()
        {
            UIActivityManager.Instance.Initialize();
        };

        GiftManager.instance.Initialize();

        AldeniaSDK.OnChannelLoginListener += OnLogin;

        MonthGiftMgr.instance.Initialize();

        // Every payment result, successful or not, schedules a delayed push check; only resultCode
        // is passed on.
        PaymentManager.instance.onPayResult += delegate(int requestCode, int resultCode, int cpOrderId, bool isPaySucess)
        {
            StartCoroutine(TryPushAfterPayment(resultCode));
        };

        // PromotionManager is optional here and is initialized only when its instance exists.
        if(PromotionManager.instance != null)
        {
            PromotionManager.instance.Initialize();
        }
    }


    /// <summary>
    /// Decides which follow-up panel, if any, to show after a payment. It waits 0.1 s, then stops
    /// unless the start scene is loaded and the RandomControl server parameter is non-zero. A
    /// success result shows the red paper panel when no competing panel is open and its manager
    /// allows it. The two OUT results show the lottery module under similar checks plus a coin
    /// flip.
    /// </summary>
    IEnumerator TryPushAfterPayment(int resultCode)
    {
        yield return new WaitForSeconds(0.1f);

        if (Application.loadedLevel != (int)SceneIndex.SceneIndex_Start) yield break;
        if (ServerData.GetIntParam("RandomControl", 0) == 0) yield break;

        if (resultCode == (int)NoticType.SUCCESS)
        {
            if (UIKillBeastPanel.instance != null && UIKillBeastPanel.instance.gameObject.activeSelf) yield break;
            if (LotteryModuleUI.instance != null && LotteryModuleUI.instance.gameObject.activeSelf) yield break;
            if (PushXPanel.instance != null && PushXPanel.instance.gameObject.activeSelf) yield break;
            if (UI_VIPShowPanel.instance != null && UI_VIPShowPanel.instance.gameObject.activeSelf) yield break;
            if(WeaponUI.instance != null && WeaponUI.instance.showPanel != null && WeaponUI.instance.showPanel.activeSelf) yield break;
            if(!UIRedPaperManager.Instance.CanStart() ) yield break;
            UIRedPaperManager.Instance.Show();
        }
        else if (resultCode == (int)NoticType.OUT_AND_KILL || resultCode == (int)NoticType.OUT_AND_OTHER)
        {
            if (UIRedPaperPanel.instance != null && UIRedPaperPanel.instance.gameObject.activeSelf) yield break;
            if (WeaponUI.instance != null && WeaponUI.instance.showPanel != null && WeaponUI.instance.showPanel.activeSelf) yield break;
            if (PushXPanel.instance != null && PushXPanel.instance.gameObject.activeSelf) yield break;
            if (!LotteryModuleManager.Instance.CanStart()) yield break;
            // Random.Range with int bounds returns 0 to 99, so only values 0 to 49 pass, which is
            // a 50 in 100 chance.
            if (!(UnityEngine.Random.Range(0, 100) < 50)) yield break;
            LotteryModuleManager.Instance.Show();
        }
    }


    /// <summary>
    /// Ignores all three arguments and always shows the same network error notice.
    /// </summary>
    public void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data)
    {
        NoticeUI.Show("网络异常，检查你的网络！");
    }

    /// <summary>
    /// This and the next two UIInf members forward straight to UIManager.
    /// </summary>
    public void ShowAlertTip(string message)
    {
        UIManager.instance.showAlertTip(message);        
    }

    public void ShowPanel(string panelName, int depth)
    {
        UIManager.instance.ShowPanel(panelName, depth);
    }

    public GameObject getPanel(string panelName)
    {
        return UIManager.instance.GetPanel(panelName);
    }

    /// <summary>
    /// In the editor the answer comes from SDKManager's scriptDefineSymbol being "ios". On a device
    /// it is true only for the iPhone player platform.
    /// </summary>
    public static bool IsIos
    {
        get
        {
            if (Application.isEditor)
            {
                return SDKManager.instance.scriptDefineSymbol == "ios";
            }
            else
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    public bool IsShowCodeBtn()
    {
        return (ServerData.GetIntParam("isCode", 0) == 1);
    }

    /// <summary>
    /// Grants the contents of a gift card item when its count changes; ids not listed in the switch
    /// are ignored. Each grant ends with an alert naming the pack.
    /// </summary>
    void OnItemCountChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent _evt = evt as ItemCountChangeEvent;
        switch ((int)_evt.itemId)
        {
            case (int)ItemID.GiftCard1:
                // The loop starts at 1, so role ids 101 up to 100 + count - 1 are unlocked and 100
                // is skipped; for example, 4 roles unlock 101, 102 and 103.
                for (int i = 1; i < RoleManager.instance.GetRoleCount(); i++)
                {
                    LTUIInterface.instance.UnlockRole(100 + i, false);
                }
                UIManager.instance.showAlertTip("恭喜你获得奥特家族大礼包");
                break;
            case (int)ItemID.GiftCard2:
                // Equipment ids start at 850, and each one is added only when the player holds
                // none, so repeated cards do not stack copies.
                for (int i = 0; i < EquipmentManager.instance.EquipCount; i++)
                {
                    int equipId = 850 + i;
                    Item equipItem = ItemManager.instance.GetItem(equipId);
                    if (equipItem.Count <=0)
                    {
                        ItemManager.instance.AddItem(equipId, 1);
                    }
                }
                UIManager.instance.showAlertTip("恭喜你获得装备大礼包");
                break;
            case (int)ItemID.GiftCard3:
                // Pet ids start at 31; unlike the other packs, one of each is added without
                // checking the current count.
                for (int i = 0; i < PetManager.SharedPetManager().GetPetCount(); i++)
                {
                    ItemManager.instance.AddItem(i + 31, 1);
                }
                UIManager.instance.showAlertTip("恭喜你获得宠物大礼包");
                break;
            case (int)ItemID.GiftCard4:
                // Weapon ids start at 300 and, as in UIWeaponGiftPanel.OnBuyWeaponGift, only
                // unowned weapons are granted.
                for (int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; i++)
                {
                    if (ItemManager.instance.GetItem(i).Count == 0)
                    {
                        ItemManager.instance.AddItem(i, 1);
                    }
                }
                UIManager.instance.showAlertTip("恭喜你获得武器大礼包");
                break;
            case (int)ItemID.GiftCard5:
                ItemManager.instance.AddItem(ItemID.Coins, 20 );
                ItemManager.instance.AddItem(ItemID.Dimonds, 5000);
                ItemManager.instance.AddItem(ItemID.CloselyBeast, 2);
                ItemManager.instance.AddItem((int)SpecialItemID.missileSkill, 2);
                ItemManager.instance.AddItem((int)SpecialItemID.superBompSkill, 2);
                UIManager.instance.showAlertTip("恭喜你获得新手礼包");
				// After the starter pack, the store and resurrect panels are refreshed only if
				// they currently exist.
				LTUIInterface.instance.SetNewPlayerGift();
				if (StoreUI.instance != null)
				{
					StoreUI.instance.RefreshNewPlayerGif();
				}
                if (ResurrectUI.instance != null)
                {
                    ResurrectUI.instance.RefreshPush();
                }
                break;
            case (int)ItemID.GiftCardBuying:
                ItemManager.instance.AddItem(ItemID.Dimonds, 500);
                UIManager.instance.showAlertTip("恭喜你获得特惠礼包");
                if (StoreUI.instance != null)
                {
                    StoreUI.instance.RefreshPreferenceGift();
                }
                break;
        }
    }

    /// <summary>
    /// PREFERENCEGIFT is stored as 1 for bought and 0 otherwise, so a missing key reads as not
    /// bought.
    /// </summary>
    public bool IsPreferenceGiftBuy()
    {
        return (PlayerUtils.GetInt("PREFERENCEGIFT", 0) == 1);
    }

    public void SetPreferenceGiftIsBuy(bool _isBuy)
    {
        PlayerUtils.Save("PREFERENCEGIFT", _isBuy? 1:0);
    }

    [ContextMenu("测试价格转换")]
    public void testChinese()
    {
        Debug.LogError("testPrice = " + GetChinesePrice(testPrice));
    }
    //测试价格转换大写汉字
    public string GetChinesePrice(float _price)
    {
        string str = "";
        int value = 0;
        string[] pos = new string[] { "", "十", "百", };
        List<int> list = new List<int>();
        
        if(_price <= 0)
        {
            return "0";
        }

        // The fractional part is dropped: 15.8 becomes 15, which gives the digits [5, 1].
        if (_price >= 1)
        {
            value = (int)_price;
            while (value > 0)
            {
                list.Add(value % 10);
                value /= 10;
            }
        }
        else
        {
            if(_price == 0.01f)
            {
                return "1分钱";
            }
            else if(_price == 0.1f)
            {
                return "1毛钱";
            }
        }

        int _count = list.Count;
        for (int i = (_count - 1); i >= 0; i--)
        {
            // Zero digits are left out, but an inner one reads "零". For example 105 gives "一百零五元".
            if(list[i] != 0)
            {
                str += GetChineseByNumber(list[i]) + pos[i];
            }
            else if (i == 1 && list[0] != 0)
            {
                str += "零";
            }
        }

        //删除一十字样
        if(str.Length >= 2)
        {
            // For example, 15 first builds "一十五", and removing the leading 一 yields "十五元"; 115
            // starts with 一百 and is left as it is.
            if (str[0] == '一' && str[1] == '十')
            {
                str = str.Remove(0, 1);
            }
        }



        return str + "元";
    }

    /// <summary>
    /// Maps 1 to 9 to their Chinese numerals; 0 and any value outside that range give an empty
    /// string.
    /// </summary>
    private string GetChineseByNumber(int _num)
	{
		switch(_num)
		{
			case 0:	return "";
			case 1:	return "一";
			case 2:	return "二";
			case 3:	return "三";
			case 4:	return "四";
			case 5:	return "五";
			case 6:	return "六";
			case 7:	return "七";
			case 8:	return "八";
			case 9:	return "九";
		}
		return "";
	}

    /// <summary>
    /// 是否从服务器信息判断 特殊渠道特惠礼包逻辑
    /// </summary>
    public bool IsSpecialControl()
    {
        return ( ServerData.GetIntParam("SpecialControl",0) == 1);
    }

    /// <summary>
    /// 是否从服务器信息判断 是否控制所有IOS渠道对应的SDK
    /// </summary>
    /// <returns> -1 -1表示初始化错误，1表示控制，0表示不控制</returns>
    public int IsGeneralControl()
    {
        return ( ServerData.GetIntParam("GeneralControl",-1));
    }

    /// <summary>
    /// Upgrade, evolution and enchant ids are recorded only on non-iOS platforms, each under its
    /// own key; none of the three uses _toLevel.
    /// </summary>
    public void SaveUpgradeItemId(int _itemId, int _toLevel = 0)
    {
        Item item = ItemManager.instance.GetItem(_itemId);
        Debug.LogError("itemid " + _itemId);
        if(!IsIos)
        {
            DealUpgradeItemIdData("QUICKUPGRADE", _itemId);
        }
    }

    public void SaveEvolutionItemId(int _itemId, int _toLevel = 0)
    {

        if(!IsIos)
        {
            DealUpgradeItemIdData("QUICKEVOLUTION", _itemId);
        }
    }

    public void SaveEnchantItemId(int _itemId, int _toLevel = 0)
    {
        if(!IsIos)
        {
            DealUpgradeItemIdData("QUICKENCHANT", _itemId);
        }
    }

    /// <param name="_key"> 决定保存到哪里 QUICKUPGRADE保存升级 QUICKEVOLUTION保存进化 QUICKENCHANT保存强化</param>
    public List<int> GetUpgradeItemId(string _key, int _count, int _toLevel = 0)
    {
        string strData = PlayerUtils.GetString(_key, "");
        if(string.IsNullOrEmpty(strData))
        {
            Debug.LogError("为空则表示出错，无存储的数据");
            return null;
        }

        string[] strDataArray = strData.Split(',');
        int _length = strDataArray.Length;
        int _valueNum = 0;

        List<int> list = new List<int>();
        //大于零才执行，获取不到数据则不存在
        for (int i = _length - 1; i >= 0; i--)
        {
            //判断能否将数据从string 转int
            if(int.TryParse(strDataArray[i], out _valueNum))
            {
                // The cap is checked before each add, so the loop stops once _count ids are
                // collected; a _count of 0 yields an empty list.
                if(list.Count >= _count)
                {
                    break;
                }

                int _level = 0;
                //判断不满足条件才用这个id
                Item _item = ItemManager.instance.GetItem(_valueNum);
                // Each tag has its own test. Roles and equipment compare their level with the
                // maximum. Pets must be owned and below max evolution. Weapons must be below their
                // evolution target. Role weapons use the imbue cap of 5 under QUICKENCHANT and the
                // evolution target otherwise. Unknown tags are logged and skipped.
                switch(_item.tag)
                {
                    case "role":
                        Debug.LogError(" 补单人物");
                        _level= RoleManager.instance.GetRoleLevel(_valueNum);
                        if (_level < RoleManager.instance.GetRoleMaxLevel())
                        {
                            list.Add(_valueNum);
                        }
                        break;
                    case "equip":
                        Item _equip = ItemManager.instance.GetItem(_valueNum);
                        if(_equip.Level < EquipmentManager.instance.EquipMaxLeve)
                        {
                            list.Add(_valueNum);
                        }
                        break;
                    case "pet":
                        PetAttribute _petAttr = PetManager.SharedPetManager().GetPetAttribute(_valueNum);
                        Item _pet = ItemManager.instance.GetItem(_valueNum);
                        if(_pet.Count > 0)
                        {
                            if(_petAttr.m_EvoLevel < _petAttr.GetMaxEvoLevel())
                            {
                                list.Add(_valueNum);
                            }
                        }
                        break;
                    case "weapon":
                        int _weaponTargetLevel = RoleWeaponManager.instance.GetEvoTargetLevel(_valueNum);
                        if (_weaponTargetLevel > ItemManager.instance.GetItem(_valueNum).Level)
                        {
                            list.Add(_valueNum);
                        }
                        break;
                    case "roleWeapon":
                        if(_key == "QUICKENCHANT")
                        {
                            int _imbueLevel = RoleWeaponManager.instance.GetImbueLevel(_valueNum);
                            if(_imbueLevel < 5)
                            {
                                list.Add(_valueNum);
                            }
                        }
                        else
                        {
                            int _roleWeaponTargetLevel = RoleWeaponManager.instance.GetEvoTargetLevel(_valueNum);
                            if (_roleWeaponTargetLevel > ItemManager.instance.GetItem(_valueNum).Level)
                            {
                                list.Add(_valueNum);
                            }
                        }
                        break;
                    default:
                        Debug.LogError("tag错误");
                        break;
                }

            }
        }
        return list;
    }

    /// <summary>
    /// Appends _value to the list under _key so the newest id is last, which is the end
    /// GetUpgradeItemId reads first. For most tags, earlier copies of the id are removed first;
    /// weapon, pet and roleWeapon ids keep their earlier entries. For example, stored "5,7,5" with
    /// a role id 5 becomes "7,5", while a pet id 5 gives "5,7,5,5".
    /// </summary>
    private void DealUpgradeItemIdData(string _key, int _value)
    {
        string strData = PlayerUtils.GetString(_key, "");
        string[] strDataArr;

        //将数据转换成数组所需要条件
        int _length;
        int _valueNum;

        //决定保存的数据串
        string _saveStr = "";
        //获取需要处理类型
        string _tag = ItemManager.instance.GetItem(_value).tag;

        if (string.IsNullOrEmpty(strData))
        {
            PlayerUtils.Save(_key, _value.ToString()); 
        }
        else
        {
            strDataArr = strData.Split(',');
            _length = strDataArr.Length;
            for (int i = 0; i < _length; i++)
            {
                //判断能否将数据从string 转int
                if (int.TryParse(strDataArr[i], out _valueNum) && _valueNum == _value && _tag != "weapon" && _tag != "pet" && _tag != "roleWeapon")
                {
                    continue;
                }
                else 
                {
                    if (_saveStr == "")
                    {
                        _saveStr += strDataArr[i];
                    }
                    else
                    {
                        _saveStr += "," + strDataArr[i];
                    }
                }
            }
            // If every stored entry was removed, the list becomes just the new id.
            _saveStr = _saveStr == "" ? _value.ToString() : _saveStr + "," + _value;

            Debug.LogError("string ===" + _saveStr);
            PlayerUtils.Save(_key, _saveStr);
        }
    }

    /// <summary>
    /// 回调方法，是否成功登陆
    /// </summary>
    private void OnLogin(bool _isSuccess)
    {
        s_Is_LoginSuccess = _isSuccess;

        if (s_Is_LoginSuccess)
        {
            if (MainUI.instance != null)
            {
                MainUI.instance.CheckLoginBtn();
            }
        }
    }
    /// <summary>
    /// Static, so it can be read without an instance; it stays false until the first login
    /// callback.
    /// </summary>
    public static bool s_Is_LoginSuccess = false;
}
