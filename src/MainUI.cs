/*
 * Drives the main menu screen. On each enable it decides which buttons, banners and effects are
 * visible, using the current channel, server parameters and SDK state. On start it applies the
 * saved sound setting, initializes the start scene and handles the first server-listed popup. Most
 * button handlers play a click sound and then open a panel or hand off to an SDK manager. Awake
 * registers two GameEventDispatcher listeners that OnDestroy removes, and Unity runs Awake, then
 * OnEnable, then Start, so OnEnable's visibility setup precedes the scene controller's
 * initialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class MainUI : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start with the StartSceneCtrl on the scene object named "Start", so any
    /// Inspector assignment does not survive.
    /// </summary>
    public StartSceneCtrl sceneCtrl;
    public GameObject moreGameBtn;
    public GameObject setupPanel;
    public UIButton musicButton;
    public UISprite musicSprite;
    public GameObject newActivityBtn;
    public UITexture newActivitySprite;
    public GameObject kefuBtn;
    public UITexture logo;
    public Transform particlePos;
    public UILabel messageNum;
    public Transform setArea;
    public Transform closeArea;
    /// <summary>
    /// Last unread-mail count read by RefreshMessage; zero hides the badge.
    /// </summary>
    private int curMessageCount;
    public GameObject tencentLogin;
    public GameObject QBBtn;
    public UISprite QBSprite;
    public GameObject telButton;
    public UIButton test;
    public GameObject qhDiscount;

    /// <summary>
    /// Set in Awake so other code can reach the live menu without holding a reference.
    /// </summary>
    public static MainUI instance;
    public SkeletonAnimation SnowAni;
    public GameObject SnowEffect;

    public GameObject rlNewLottery;

    public GameObject DownloadPetsBtn;
    public GameObject objCloseBtn;
    public GameObject objRecoverBtn;

    public GameObject objQihooLoginBtn;
    public GameObject objAnZhiLoginBtn;

    void Awake()
    {
        instance = this;
        // Both listeners must be removed in OnDestroy with the same method references, otherwise
        // the dispatcher would keep calling into a destroyed component.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnPetChangeListener); 
		GameEventDispatcher.addListener("OnMailCountChangeEvent",OnMessageCountChange);
        // Delayed half a second through Invoke, so ad and operator SDK setup runs after Awake,
        // OnEnable and Start rather than inside them.
        Invoke("InitAd", 0.5f);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnPetChangeListener);
		GameEventDispatcher.removeListener ("OnMailCountChangeEvent",OnMessageCountChange);
    }

    void InitAd()
    {
        AldeniaManager.instance.aldeniaSDK.showInitAd();
        SDKManager.instance.sdkInstance.ShowAD();
        // The operator SDK setup, the offline daily-login panel, video recording and the
        // interstitial all happen only when this is not the first entry into the game.
        if (!LTUIInterface.instance.IsFirstEnterGame)//初始化运营商SDK
        {
            PaymentManager.instance.paymentSdk.InitOperator();
            Debug.Log("初始化运营商SDK--mainUI");
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                UIManager.instance.ShowPanel("DailyLoginPanel");
            }
            if(GameDataManager.getCurrentChannel() == GameChannel.CLOUD)
            {
                PaymentManager.instance.paymentSdk.InitPlayRec();
                Debug.Log("初始化视频录制rolesUI");
            }

            if (GameDataManager.getCurrentChannel() == GameChannel.TOUTIAO)
            {
                SDKManager.instance.sdkInstance.ShowInterstitialAd(true);
                Debug.Log("显示插屏广告 -- mainUI");
            }
        }
    }

    /// <summary>
    /// Sender and event data are ignored because RefreshMessage reads the current count itself.
    /// </summary>
    public void OnMessageCountChange(object sender,GameEvent evt)
	{
        RefreshMessage();
	}

    void Start()
    {
        // Toggling here flips both the MusicManager state and the LTUIInterface mute flag, so a
        // player with music hidden starts the menu muted with a matching button sprite.
        if (!MusicManager.instance.isShowMusic) {
            OnSoundButtonClick();
        }
        
        DevieceLogManager.instance.SendFinish();

        // Resets the time scale to 1 so a paused or slowed scale set elsewhere does not carry into
        // the menu.
        Time.timeScale = 1;
        // If no object named "Start" exists, Find returns null and GetComponent throws here.
        sceneCtrl = GameObject.Find("Start").GetComponent<StartSceneCtrl>();
        sceneCtrl.Initialize();
        CheckAd();
    }

    /// <summary>
    /// Runs every time the menu object is activated, including on return from a level, so all the
    /// visibility below is recomputed each time rather than cached.
    /// </summary>
    void OnEnable()
    {
        CheckLoginBtn();
        if (GameDataManager.getCurrentChannel() == GameChannel.TOUTIAO)
        {
            SDKManager.instance.sdkInstance.ShowBannerAd(true);
            Debug.Log("显示banner广告 -- mainUI");
        }
        Debug.Log("channel is" + GameDataManager.getCurrentChannel());
        // Stored game mode is reset to 0 while the menu is shown; StartGame writes the chosen mode
        // when a level button is pressed.
        GameDataManager.setVal(G_DataType.G_GAME_MODEL, 0);
        musicSprite.spriteName = MusicManager.instance.IsMusicOn ? "fm_youyin" : "fm_jingyin";
        setupPanel.SetActive(false);
        // A null payment SDK hides the button instead of throwing.
        if (PaymentManager.instance.paymentSdk != null)
        {
            moreGameBtn.SetActive(PaymentManager.instance.paymentSdk.haveMoreGame());
        }
        else
        {
            moreGameBtn.SetActive(false);
        }

        if(AldeniaManager.instance.aldeniaSDK != null)
        {
            newActivityBtn.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
        }
        else
        {
            newActivityBtn.SetActive(false);
        }

        if (qhDiscount != null)
        {
            qhDiscount.SetActive(false);
        }

        if (tencentLogin != null)
        {
            tencentLogin.SetActive(GameDataManager.getVali(G_DataType.G_CAN_QQ_LOGIN) == 1);
        }

        // The boolean returned by ShowInitBanner(true) chooses the layout: when true, the settings
        // and close areas sit 50 units lower; otherwise they return to the origin.
        if (SDKManager.instance.sdkInstance.ShowInitBanner(true))
        {
            setArea.localPosition = new Vector3(0, -50, 0);
            closeArea.localPosition = new Vector3(0, -50, 0);
        }
        else
        {
            setArea.localPosition = Vector3.zero;
            closeArea.localPosition = Vector3.zero;
        }

        // Both channel checks only clear the QB button's sprite name; the button's visibility
        // comes solely from the server parameter below.
        if (AldeniaManager.instance.aldeniaSDK.isPPS())
        {
            QBSprite.spriteName = "";
        }
        else if(AldeniaManager.instance.aldeniaSDK.is4399())
        {
            QBSprite.spriteName = "";
        }
        // Server parameters default to 0 when absent, so the role button and the lottery entry
        // stay hidden unless the server sends 1.
        QBBtn.SetActive(ServerData.GetIntParam("isOpenRoleBtn", 0) == 1);
        RefreshNewActivityBtn();
        RefreshMessage();
        StartCoroutine("ShowLogoFlash");
        rlNewLottery.SetActive(ServerData.GetIntParam("RandomControl", 0) == 1);

        LTUIInterface.instance.UIOpenPageId(7);

        // Snow needs MonsterTypeManager to exist and ask for it; otherwise both the effect and its
        // Spine animation object are hidden.
        if(MonsterTypeManager.instance != null && MonsterTypeManager.instance.ShowSnowEffect)
        {
            SnowEffect.SetActive(true);
            StartCoroutine("coverSnow");
        }
        else
        {
            SnowEffect.SetActive(false);
            SnowAni.gameObject.SetActive(false);
        }

        // The sign-in panel opens by itself only when SignInManager reports that a sign-in is
        // available now.
        if (SignInManager.instance.CanSignInNow())
        {
            UISignInPanel.Show(true, false, 2600);
        }


        DownloadPetsBtn.SetActive(false);


        //显示礼包推送
        DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.主界面);
        ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.主界面);

        //ios

        if (DataController.IsIos)
        {
            // On iOS the main-menu video plays through IosFreeVideoManager; on Android or in the
            // editor the same video type plays through GMGSDKAssist, and only when ads are open.
            IosFreeVideoManager.PlayVideo(IosVideoType.VIDEO_MAIN_UI, 0, 0, null);
        }
        else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            if (GMGSDKAssist.isAdsOpen())
            {
                GMGSDKAssist.AndroidPlayVideo((int)IosVideoType.VIDEO_MAIN_UI, 0, 0, null);
            }
        }

        // Hides the close button on iOS and shows it elsewhere.
        CheckIosHandle();
    }

    /// <summary>
    /// Waits one frame, then draws an integer from 0 to 99. Values 0 to 49 pick "xue1" and 50 to 99
    /// pick "xue2", an even split; for example, a roll of 73 selects "xue2".
    /// </summary>
    private IEnumerator coverSnow()
    {
        yield return null;
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll < 50)//50%
        {
            SnowAni.AnimationName = "xue1";
        }
        else
        {
            SnowAni.AnimationName = "xue2";
        }
    }

    private void RefreshNewActivityBtn()
    {
        // When the SDK reports that the activity logo registered, the callback switches the button
        // on as long as the sprite still exists; a false result leaves the visibility that
        // OnEnable chose.
        if(newActivityBtn!=null)
        AldeniaManager.instance.aldeniaSDK.RegisterActLogo(newActivitySprite, true, result =>
        {
            if (result)
            {
                if (newActivitySprite != null)
                {
                    newActivityBtn.SetActive(true);
                }
            }
        });
        // The activity logo texture is sampled trilinearly with anisotropic level 3.
        newActivitySprite.mainTexture.anisoLevel = 3;
        newActivitySprite.mainTexture.filterMode = FilterMode.Trilinear;
    }

    public void HideqihuLoginBtn()
    {
    }

    private void RefreshMessage()
    {
        // The unread count is read from the SDK on every call, and the badge shows the plain
        // number; for example, 4 becomes "4".
        curMessageCount = AldeniaManager.instance.aldeniaSDK.getUnReadMailNum();
        if (curMessageCount == 0 )
        {
            messageNum.gameObject.SetActive(false);
        }
        else
        {
            messageNum.gameObject.SetActive(true);
            messageNum.text = curMessageCount + "";
        }
        Debug.Log("refresh change  now is  " + curMessageCount);
    }

    public void OnMessageClick()
    {
        MusicManager.instance.PlayBtnClick();
        // iOS opens its own mail page through IOSSDKManager; other platforms use the SDK mail
        // dialog with "normal".
        if (DataController.IsIos)//ios使用自己的
        {
            IOSSDKManager.instance.GetMailPage();
        }
        else
        {
            AldeniaManager.instance.aldeniaSDK.showMailDialogT("normal");
        }
    }

    public void Login()
    {
        MusicManager.instance.PlayBtnClick();
        SDKManager.instance.sdkInstance.Login();
    }

    public void OpenQBActivity()
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("","role");
    }

    public void OpenDiscount()
    {
        SDKManager.instance.sdkInstance.ShowChargePage();
    }

    public void ShowLottery()
    {
        // Logs the lottery button press before opening the module.
        AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "幸运转盘按钮", "");
        LotteryModuleManager.Instance.Show();
    }

    private IEnumerator ShowLogoFlash()
    {
        yield return null;
    }

    /// <summary>
    /// 检测是否有首页弹窗
    /// </summary>
    private void CheckAd()
    {
        // Only the first entry of initAddPages is used. "VIP" is tested before "PetGift", so a
        // type containing both takes the VIP branch; any other type is passed to JumpIntoGameType
        // unchanged.
        if (ServerData.initAddPages != null && ServerData.initAddPages.Count > 0)
        {
            string type = ServerData.initAddPages[0];
            if (type.Contains("VIP"))
            {
                Item vip = ItemManager.instance.GetItem((int)ItemID.VIP);
                // The VIP panel appears when no VIP item is owned or its level is below 3; for
                // example, count 1 at level 2 shows it, while level 3 does not.
                if (vip.Count <= 0 || vip.Level < 3)
                {
                    UI_VIPShowPanel.Show();
                }
            }
            else if (type.Contains("PetGift"))
            {
                // The gift panel opens only while at least one of pet items 31 to 34 is missing.
                if (checkShouldShowPetGift())
                {
                    UIManager.instance.ShowPanel("GifPanel");
                }
            }
            else
            {
                AldeniaManager.instance.aldeniaSDK.JumpIntoGameType(type);
            }
        }
    }

    public void StartGame(UnityEngine.Object ob)
    {
        MusicManager.instance.TurnVolumeDown();
        MusicManager.instance.PlayBtnClick();
        SDKManager.instance.sdkInstance.ShowInitBanner(false);
        // The level id is whatever follows the first 10 characters of the clicked object's name;
        // for example, a 10-character prefix followed by "3" gives mode 3. A name of 10 characters
        // or fewer, or a non-numeric tail, makes Substring or int.Parse throw before the mode is
        // stored.
        int id = int.Parse(ob.name.Substring(10));
        // The same id is written to game data and cast to GameModel on LTUIInterface, keeping both
        // in step.
        GameDataManager.setVal(G_DataType.G_GAME_MODEL, id);		

		LTUIInterface.instance.gameModel = (GameModel)id;
		
        UIManager.instance.HidePanel("MainPanel", false);
        // SendMessage calls ZoomIn on the components of the "Start" object.
        GameObject.Find("Start").SendMessage("ZoomIn");

        LTUIInterface.instance.OpenQhDiscountPage(1);//测试添加--选关时弹窗
        // ShowPushPanel is scheduled to run 1.2 seconds later.
        Invoke("ShowPushPanel", 1.2f);
    }

    void ShowPushPanel()
    {
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        SDKManager.instance.sdkInstance.ExitGame();
    }

    public void ShowActivity()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("ActivityPanel");
    }

    public void OnGiftBox()
    {
        MusicManager.instance.PlayGiftBag();
        UIManager.instance.ShowPanel("GifPanel");
    }

    private void RefreshPetGift()
    {
    }

    private bool checkShouldShowPetGift()
    {
        // Checks item ids 31, 32, 33 and 34 and returns true at the first with a count of zero or
        // less; it returns false only when all four are owned.
        for (int i = 0; i < 4; ++i)
        {
            if (ItemManager.instance.GetItem(31 + i).Count <= 0)
            {
                return true;
            }
        }
        return false;
    }

    public void OpenKefu()
    {
        MusicManager.instance.PlayBtnClick();
        KefuUI.Show();
    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    public void OnSetupButtonClick()
    {
        MusicManager.instance.PlayBtnClick();
        // Each click flips the settings panel's active state.
        if (setupPanel.activeSelf) setupPanel.SetActive(false);
        else setupPanel.SetActive(true);
    }
    public void OnSoundButtonClick()
    {
        MusicManager.instance.Toogle();
		LTUIInterface.instance.IsMute = !LTUIInterface.instance.IsMute;
        // Sprite names follow IsMusicOn as it stands after the toggle.
        musicButton.normalSprite = MusicManager.instance.IsMusicOn ? "fm_youyin" : "fm_jingyin";
    }
    public void OnHelpButtonClick()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("HelpPanel");
    }
    public void OnAboutButtonClick()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("AboutPanel");
    }
    public void OnMoreGameButtonClick()
    {
        MusicManager.instance.PlayBtnClick();
        PaymentManager.instance.paymentSdk.startMoreGame();
    }

    public void GetNewActivity()
    {
        MusicManager.instance.PlayBtnClick();
        // A false return from showActivityPage produces the no-activity tip.
        if (!AldeniaManager.instance.aldeniaSDK.showActivityPage(false))
        {
            UIManager.instance.showAlertTip("当前暂无活动");
        }
    }

    public void ShowDifficultChoice()
    {
        MusicManager.instance.PlayBtnClick();
        DifficultyChoice.Show();
    }

    public void OnPet()
    {
        UIManager.instance.ShowPanel(PetUI.Name);
    }

    public void OnVIP()
    {
        UI_VIPShowPanel.Show();
    }

    public void OnPetChangeListener(object sender, GameEvent evt)
    {
        // The direct cast assumes this event name always carries an ItemCountChangeEvent; any
        // other type throws InvalidCastException.
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        Item item = ItemManager.instance.GetItem(e.itemId);
        // Only items tagged "pet" trigger the pet gift refresh.
        if (item.tag == "pet")
        {
            RefreshPetGift();
        }
        
    }
	 
    public void PlayWin()
    {
        MusicManager.instance.PlayWin();
    }

    /// <summary>
    /// ContextMenu lets the card panel be opened from the component's menu in the Unity Inspector.
    /// </summary>
    [ContextMenu("显示翻牌")]
    public void ShowCardUI()
    {
        UIManager.instance.ShowPanel("CardChoosePanel");
    }

    public void ShowKefu()
    {
        MusicManager.instance.PlayBtnClick();
        KefuUI.Show();
    }

    public void ShowInputCode()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.ShowPanel("InputCodeView");
    }

    public void ShowSignInPanel()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "打开签到界面按钮", "");
        // A manual open, with arguments that differ from the automatic call in OnEnable.
        UISignInPanel.Show(false, true, 0);
    }


    #region 宠物下载
    public void ShowDownloadTips()
    {
        string tip = "是否下载宠物包，\n获得全部游戏体验！";
        // NoticeUI passes the player's answer to DownloadPets, and only true continues.
        NoticeUI.Show(tip, DownloadPets);
    }

    public void DownloadPets(bool result)
    {
        if (result)
        {
            checkUnloadPet();
        }
    }

    private void checkUnloadPet()
    {
        // Without internet, no download is attempted; a tip is shown instead.
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("网络未连接");
        }
        else
        {
            StartCoroutine("loadAllPets");
        }
    }

    /// <summary>
    /// Walks pet ids from 32 up to 30 plus the pet count, stopping as soon as PetModelManager
    /// reports every pet loaded. For each id without a loaded model, it shows the download UI and
    /// yields on PetModelManager's LoadPetAsset coroutine, so downloads run one after another; for
    /// example, a petCount of 5 checks ids 32 to 35.
    /// </summary>
    private IEnumerator loadAllPets()
    {
        int petCount = PetManager.SharedPetManager().GetPetCount();
        for (int i = 32; !PetModelManager.SharedPetModelManager().IsAllPetLoaded() && i < 31 + petCount; i++)
        {
            if (!PetModelManager.SharedPetModelManager().IsLoadPetModel(i))
            {
                DownloadPetUI.Show(i, 900);
                yield return PetModelManager.SharedPetModelManager().StartCoroutine("LoadPetAsset", i);
            }
        }

        // The button stays visible only if some pet is still unloaded after the loop.
        DownloadPetsBtn.SetActive(!PetModelManager.SharedPetModelManager().IsAllPetLoaded());
    }
    #endregion



    #region 恢复购买
    private void CheckIosHandle()
    {
        if (DataController.IsIos)
        {
            objCloseBtn.SetActive(false);
        }
        else
        {
            objCloseBtn.SetActive(true);
        }
    }

    public void OnClickRecoverBtn()
    {
        // Restore runs only on iOS; on other platforms the click does nothing.
        if (DataController.IsIos)
        {
            // The PlayerPrefs flag blocks a second restore once any product has been restored on
            // this device.
            if (PlayerPrefs.GetInt("Restore_Transcation", 0) == 1)
            {
                UIManager.instance.showAlertTip("已经恢复过应用内购买，请勿重复恢复！");
            }
            else
            {
                IOSSDKManager.instance.ShowIOSAlertView("恢复功能说明", "当游戏卸载又重新安装时，\n点击”恢复“按钮，\n可以恢复该苹果账号上购买过的永久性物品\n(如角色、宠物、VIP等），\n但不包含钻石、金币等消耗性物品和游戏进度。", "恢复", "关闭", index =>
                {
                    // Only an index of "0" starts the restore; any other answer does nothing.
                    if (index.Equals("0"))
                    {
                        IOSPaymentManager.instance.restoreCompletedTransactions(
                        (result, chargeId, productIdentifier) =>
                        {
                            // The flag is set for each restored product before it is matched, so
                            // even an unrecognized identifier marks the restore as done.
                            PlayerPrefs.SetInt("Restore_Transcation", 1);
                            // The three VIP products raise the VIP level to 1, 2 or 3
                            // respectively.
                            if (productIdentifier.Equals("com.taltetix.runaltraman.vip1"))
                            {
                                VipManager.instance.VipLevelUpToLevel(1);
                                UIManager.instance.showAlertTip("黄金特权已恢复");
                            }
                            else if (productIdentifier.Equals("com.taltetix.runaltraman.vip2"))
                            {
                                VipManager.instance.VipLevelUpToLevel(2);
                                UIManager.instance.showAlertTip("白金特权已恢复");
                            }
                            else if (productIdentifier.Equals("com.taltetix.runaltraman.vip3"))
                            {
                                VipManager.instance.VipLevelUpToLevel(3);
                                UIManager.instance.showAlertTip("钻石特权已恢复");
                            }
                            else if (productIdentifier.Equals("com.taltetix.runaltraman.automfamily"))//奥特角色大礼包
                            {
                                int roleCount = RoleManager.instance.GetRoleCount();
                                // Role items start at id 100, one per role. Each is granted once
                                // if missing and raised to level 1 if below it, so roles that are
                                // already owned keep their level.
                                for (int i = 0; i < roleCount; i++)
                                {
                                    Item item = ItemManager.instance.GetItem(100 + i);
                                    RoleAttr role = RoleManager.instance.getRoleAttr(item.itemId);
                                    if (item.Count <= 0)
                                    {
                                        ItemManager.instance.AddItem(item.itemId, 1);
                                    }
                                    if (item.Level < 1)
                                    {
                                        ItemManager.instance.UpgradeItemTo(item.itemId, 1);
                                    }
                                }
                                UIManager.instance.showAlertTip("奥特家族大礼包已恢复");

                            }
                            else if (productIdentifier.Equals("com.taltetix.runaltraman.pets"))//宠物大礼包
                            {
                                int petCount = PetManager.SharedPetManager().GetPetCount();
                                // Pet items start at id 31; for example, a petCount of 4 covers
                                // ids 31 to 34.
                                for (int i = 0; i < petCount; i++)
                                {
                                    Item item = ItemManager.instance.GetItem(i + 31);
                                    if (item.Count <= 0)
                                    {
                                        ItemManager.instance.AddItem(item.itemId, 1);
                                    }
                                }
                                UIManager.instance.showAlertTip("宠物大礼包已恢复");
                            }
                            else if (productIdentifier.Equals("com.taltetix.runaltraman.weapons"))//武器大礼包
                            {
                                // Weapons occupy ids from 300 to 300 plus the weapon count minus
                                // one, and only items with a count of exactly 0 are added.
                                for (int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; i++)
                                {
                                    if (ItemManager.instance.GetItem(i).Count == 0)
                                    {
                                        ItemManager.instance.AddItem(i, 1);
                                    }
                                }
                                UIManager.instance.showAlertTip("武器大礼包已恢复");
                            }
                            else if (productIdentifier.Equals("com.taltetix.runaltraman.equipgift"))//装备大礼包
                            {
                                for (int i = 0; i < EquipmentManager.instance.EquipCount; i++)
                                {
                                    // Equipment ids start at 850; for example, an EquipCount of 3
                                    // covers 850, 851 and 852.
                                    int equip = 850 + i;
                                    Item item = ItemManager.instance.GetItem(equip);
                                    if (item.Count <= 0)
                                    {
                                        ItemManager.instance.AddItem(equip, 1);
                                    }
                                }
                                UIManager.instance.showAlertTip("装备大礼包已恢复");
                            }
                        });
                    }
                });


            }
        }
    }
    #endregion


    #region 登录
    public void CheckLoginBtn()
    {
        // Both buttons are hidden first, then at most one is shown for the current channel while
        // login has not yet succeeded. Because OnEnable calls this, the button is re-evaluated
        // each time the menu is shown.
        objQihooLoginBtn.SetActive(false);
        objAnZhiLoginBtn.SetActive(false);

        if (GameDataManager.getCurrentChannel() == GameChannel._360)
        {
            if (!DataController.s_Is_LoginSuccess)
            {
                objQihooLoginBtn.SetActive(true);
            }
        }
        else if (GameDataManager.getCurrentChannel() == GameChannel.ANZHI)
        {
            if (!DataController.s_Is_LoginSuccess)
            {
                objAnZhiLoginBtn.SetActive(true);
            }
        }
    }

    public void OnClickLoginBtn()
    {
        MusicManager.instance.PlayBtnClick();
        SDKManager.instance.sdkInstance.Login();
    }
    #endregion
}
