/*
 * Acts as the single scene-level bridge between the menu and in-game UI and the game systems
 * (items, roles, payments, scene loading), and keeps some player flags and counters in persistent
 * storage through PlayerUtils. Awake publishes the component as the static instance and installs a
 * default UIInterface in mInf, which many methods call for game-state actions, so Awake must run
 * before other code uses instance. Scene switches follow a Goto method that prepares music and UI,
 * then a coroutine that records loadScene and loads a scene whose build index is a GameModel
 * value. Payments run through PayResurrect, PayPlayerResurrection and OnPayResult, which dispatch
 * on request codes and call back into resurrection, upgrades or props. Floating damage labels are
 * pooled in two lists that are cleared whenever the menu scene finishes loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class LTUIInterface : MonoBehaviour
{

    /// <summary>
    /// Banner textures indexed in step with UIActivityManager.Instance.bannerPaths;
    /// InitPkActivityLogo fills only the null slots, so a texture already assigned is never
    /// downloaded again.
    /// </summary>
    public Texture[] pkActivityLogos = new Texture[3];
        

    public delegate void OnMenuSceneLoaded();

    /// <summary>
    /// Set in Awake and read by static code such as OnPayEvent; callers that run before Awake see
    /// null.
    /// </summary>
    public static LTUIInterface instance;
    public UIInterface mInf;


    /// <summary>
    /// Holds the full equipment item id, not an index: SelectEquip adds ItemID.Equip_1 to small ids
    /// before storing them here.
    /// </summary>
    int EquipID = (int)ItemID.Equip_1;

    /// <summary>
    /// Scene index of the most recent load request; GetLevelLoadProgress compares it with
    /// GameModel.MainMenu to choose between the async operation's progress and the interface's
    /// asset-load percent.
    /// </summary>
    int loadScene = 1;

    public GameModel gameModel;

    public Item acquriedToyCard;

    public LevelModelTipAttribute[] levelModelTips;

    public bool isCameraMove;

    int SelectRoleId;

    /// <summary>
    /// Optional callback saved by PayPlayerResurrection and invoked by OnResurrectResult with the
    /// outcome; PayResurrect clears it so a later payment cannot fire a stale callback.
    /// </summary>
    private CallBack_Void_B onResurrectResult = null;

    
    public void SetUIInterface(UIInterface inf)
    {
        this.mInf = inf;
    }

    /// <summary>
    /// Runs before Start, so game data is initialized and mInf is non-null before any other method
    /// of this component can touch them.
    /// </summary>
    void Awake()
    {

        GameDataManager.Initialize();

        // Installs the default interface; SetUIInterface can swap in another implementation later,
        // and every mInf call after that goes to the new object.
        SetUIInterface(new TestUIInterface());

        instance = this;

    }

  /// <summary>
  /// Backing fields for AcquriedToyCardDistance, DisCheck and IsPre1000; this component only stores
  /// them and leaves their use to other code.
  /// </summary>
  int acquiredToyCardDistance = -1;
    int disCheck = 1;
    bool isPre1000=true;
    /// <summary>
    /// Grants first-launch rewards, then schedules the one-time collection checks; each grant is
    /// guarded by stored state so it is not repeated on the next launch.
    /// </summary>
    void Start()
    {

        Debug.Log((ItemID)1160);

        // The enter_times counter is read before it is incremented, so only a count of 0 or less
        // (a first launch) grants the 10 JewelContain.
        int enterTimes = PlayerUtils.GetInt("enter_times");
        if (enterTimes <= 0)
        {
            ItemManager.instance.AddItem((int)ItemID.JewelContain,10);
        }
        PlayerUtils.Save("enter_times", enterTimes+1);

        // Item 100 is unlocked only when its count is 0 or less; UnlockRole adds ItemID.Role_1
        // only if the id is below that value.
        if (ItemManager.instance.GetItem(100).Count <= 0)
        {
            instance.UnlockRole(100);
        }

        int cardId = 1100;

        // Gated only on the first card: when item 1100 is missing, items 1100 through 1105 each
        // get one copy and are raised to level 1.
        if (ItemManager.instance.GetItem(cardId).Count <= 0)
        {
            for (int i = 0; i < 6; i++)
            {                
                ItemManager.instance.AddItem(cardId + i, 1);
                ItemManager.instance.UpgradeItemTo(cardId + i,1);
            }
        }

        ButtonText.Init();
        SDKUIController.AddLegalButtonChannels(GameDataManager.getCurrentChannel());
        // Both checks are delayed one second, after Start has returned, and each of them runs its
        // scan only once per saved flag.
        Invoke("CheckAllEquipGet", 1f);
        Invoke("CheckAllRoleGet", 1f);
        return;

    }

    public GameObject textureLabel;
    public GameObject critTextureLabel;


    /// <summary>
    /// Starts the logo download by coroutine name, so it can also be stopped by that name.
    /// </summary>
    public void InitPKLogo()
    {
        StartCoroutine("InitPkActivityLogo");
    }

    /// <summary>
    /// Downloads missing banner textures one at a time, waiting for each request before the next,
    /// then asks the activity list panel to redraw once at the end.
    /// </summary>
    IEnumerator InitPkActivityLogo()
    {
        // bannerPaths must have at least pkActivityLogos.Length entries, since each slot index is
        // used directly to read it.
        for (int i = 0; i < pkActivityLogos.Length; i++)
        {
            if (pkActivityLogos[i] != null)
                continue;

            // Slots whose path is null or empty stay null and are tried again on the next
            // InitPKLogo call.
            String url = UIActivityManager.Instance.bannerPaths[i];

            if (url == null || url == "")
                continue;

            // The request is kept in a field, so only the latest download is reachable from it;
            // slots are filled only when the request has no error.
            this.logoAssetFromWWW = new WWW(url);
            yield return this.logoAssetFromWWW;
            if (logoAssetFromWWW.isDone && logoAssetFromWWW.error == null)
            {
                pkActivityLogos[i] = logoAssetFromWWW.texture;
            }
        }

        // The refresh runs even when nothing new was downloaded, as long as the panel exists.
        if (UIActivityListPanel.instance != null)
        {
            UIActivityListPanel.instance.RefreshBannerTexture();
        }

    }

    /// <summary>
    /// Pools of floating damage labels; ShowTextureLabel reuses hidden entries and appends new
    /// ones, and DeleteAllLabel destroys and empties both lists.
    /// </summary>
    public List<TextureLabel> normalLabels = new List<TextureLabel>();
    public List<TextureLabel> critLabel = new List<TextureLabel>();

    public int offsetX = 10;
    public int offsetY = 10;


 
    WWW logoAssetFromWWW = null;
    AsyncOperation async;

    void OnDestroy()
    {
    }


    public int GetPlayerSingleRoundCurrency(ItemID type = ItemID.Gold_1)
    {
        return GameDataManager.getVali(G_DataType.G_DATA39_CURRCOUNT);
    }

    public void ShowElectricCollectAni(int pickId,int num)
    {
        Debug.Log("ShowElectricCollectAni");
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.PlayElectricAni(pickId);
        }
    }
    /// <summary>
    /// Bonus portion of the round's coins, found as the boosted total minus the raw count; for 100
    /// coins and a 25% bonus it returns 125 − 100 = 25.
    /// </summary>
    public int GetPlayerSingleRoundCurrencyAdd(ItemID type = ItemID.Gold_1)
    {

        return GetPlayerSingleRoundCurrencyWithAdd(ItemID.Gold_1) - GetPlayerSingleRoundCurrency(ItemID.Gold_1);
    }

    /// <summary>
    /// Reads the per-round count for each pickup type from ElectricItem1 up to, not including,
    /// ElectricItem6, in that order, one list entry per type.
    /// </summary>
    public List<int> GetAllElectricItemCount()
    {

        List<int> tempList = new List<int>();
        // The loop variable is the PickUpTypeExtend value itself, passed as the sub-key to
        // G_DATA_PICKUPTYPE.
        for (int i=(int)PickUpTypeExtend.ElectricItem1;i<(int)PickUpTypeExtend.ElectricItem6;i++)
        {
            tempList.Add(GameDataManager.getVali(G_DataType.G_DATA_PICKUPTYPE, i));
        }
        Debug.Log("addele "+tempList.ToString());
        return tempList;
    }

    /// <summary>
    /// Builds reward items for every nonzero electric pickup count and shows them in the result
    /// panel; returns false without showing anything when all counts are zero.
    /// </summary>
    public bool IsShowElectricReward()
    {

        List<Item> tempList = new List<Item>();

        for (int i = (int)PickUpTypeExtend.ElectricItem1; i < (int)PickUpTypeExtend.ElectricItem6; i++)
        {
            int count = GameDataManager.getVali(G_DataType.G_DATA_PICKUPTYPE, i);
            if (count != 0)
            {
                // Each pickup index maps to a reward item id by a fixed offset, and the cloned
                // item carries the collected count.
                Item temp = ItemManager.instance.CloneItem(1393+i, count);
                tempList.Add(temp);
            }
        }

        if(tempList==null||tempList.Count ==0)
        {
            return false;
        }
        else
        {
            RewardItemsShowPanel.Show(tempList,EnterRewardShowFrom.resultPanel);
            return true;
        }

    }

    /// <summary>
    /// The coin bonus percent is collected first, then the VIP bonus is added into the same value
    /// by reference, and the total is applied once and rounded down: 100 coins with add 0.25 gives
    /// FloorToInt(125.0) = 125.
    /// </summary>
    public int GetPlayerSingleRoundCurrencyWithAdd(ItemID type = ItemID.Gold_1)
    {
        float add = AdditionManager.instance.GetCoinPercentAddition();
        AdditionManager.instance.AddVipCoinAddition(ref add, true);
        return Mathf.FloorToInt(GetPlayerSingleRoundCurrency(ItemID.Gold_1) *
                                   (1f + add));
    }

    /// <summary>
    /// When double coin is active the interface receives twice the amount, so num 3 adds 6.
    /// </summary>
    public void AddPlayerSingleRoundCurrency(ItemID type = ItemID.Gold_1, int num = 1)
    {
       if( mInf.isDoubleCoin()) mInf.addCoin(2 * num); else mInf.addCoin(num);
    }

    public void OnPlayerHurt(int health)
    {
        MusicManager.instance.PlayHurt();
        UIManager.instance.GetPanel("GameRunPanel").SendMessage("OnPlayerHurt", health);
    }

    public int GetPlayerMaxHealth(int roleId)
    {
        return RoleManager.instance.GetRoleLevel(roleId);
    }

    public int GetPlayerDebris()
    {
        return GameDataManager.getVali(PickUpType.II);
    }

    public bool HasGaveRoleReward
    {
        get
        {
            return PlayerUtils.GetInt("UIHasGaveRoleReward", 0) == 1;
        }
        set
        {
            PlayerUtils.Save("UIHasGaveRoleReward", value ? 1 : 0);
        }
    }
    /// <summary>
    /// Formats the run time as hours, minutes and seconds with two digits each; 3725.9 seconds
    /// floors to 3725, giving 1 h, 2 min, 5 s and "01:02:05".
    /// </summary>
    public string GetPlayerRunTime()
    {
        int timeS = Mathf.FloorToInt(DynamicData.RunTime);
        int hour = timeS / 3600;
        int min = (timeS % 3600) / 60;
        int sec = timeS % 60;
        // Hours are not wrapped, so runs of 100 hours or more print three digits in the first
        // field.
        string timeString = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, min, sec);
        return timeString;
    }

    public int GetPlayerRunScore()
    {
        return (int)DynamicData.RunScore;
    }

    /// <summary>
    /// Bonus part of the score: the boosted score minus the raw score, both rounded to whole
    /// numbers.
    /// </summary>
    public int GetPlayerRunScoreAdd()
    {

         return GetPlayerRunScoreWithAdd() - GetPlayerRunScore() ;
    }

    /// <summary>
    /// Adds the score percent and the VIP score bonus into one multiplier; a raw score of 1234 with
    /// add 0.1 gives FloorToInt(1357.4) = 1357.
    /// </summary>
    public int GetPlayerRunScoreWithAdd()
    {
        float add = AdditionManager.instance.GetScorePercentAddition();
        AdditionManager.instance.AddVipScoreAddition(ref add, true);
        Debug.Log("gamescore is "+GetPlayerRunScore());
        Debug.Log("add is " + add);
        Debug.Log("time is "+DynamicData.RunTime);
        return Mathf.FloorToInt(GetPlayerRunScore() *
                                                   (1f + add));
    }

    /// <summary>
    /// Accepts either a small role index or a full item id: ids below ItemID.Role_1 are shifted up
    /// by it, so index 2 becomes Role_1 + 2.
    /// </summary>
    public void UnlockRole(int roleId, bool sendLog = false)
    {
        // The same normalisation appears in UpgradeMax, UpgradeRole, GetRoleLevel and SelectRole,
        // so all of them accept both forms.
        if (roleId < (int)ItemID.Role_1)
        {
            roleId += (int)ItemID.Role_1;
        }


        ItemManager.instance.AddItem(roleId, 1);

        // A newly added role can have level 0; it is raised to 1 so the unlocked role is usable,
        // while a role already above level 0 keeps its level.
        if (ItemManager.instance.GetItem(roleId).Level <= 0)
        {
            ItemManager.instance.UpgradeItemTo(roleId, 1);
        }

        // Tells an open exchange panel to reload its data; DontRequireReceiver keeps the call from
        // logging an error when the panel has no SetData handler.
        if (UIManager.instance.GetPanel("ExchangePanel") != null)
        {
            UIManager.instance.GetPanel("ExchangePanel").SendMessage("SetData", SendMessageOptions.DontRequireReceiver);
        }

    }

    public int GetRoleMaxLevel()
    {
        return 5;
    }

    /// <summary>
    /// Sets the role straight to the level from GetRoleMaxLevel instead of stepping it up one level
    /// at a time.
    /// </summary>
    public void UpgradeMax(int roleId)
    {
        if (roleId < (int)ItemID.Role_1)
        {
            roleId += (int)ItemID.Role_1;
        }

        ItemManager.instance.UpgradeItemTo(roleId, GetRoleMaxLevel());

        // Outside the menu scene the road and role are rebuilt, so the new level shows up during a
        // run.
        if (IsRowing())
        {
            mInf.createRoadAndRole(true);
        }



    }

    /// <summary>
    /// Raises the role by one level through the item manager and, during a run, rebuilds the road
    /// and role so the change is visible at once.
    /// </summary>
    public void UpgradeRole(int roleId)
    {
        if (roleId < (int)ItemID.Role_1)
        {
            roleId += (int)ItemID.Role_1;
        }

        ItemManager.instance.UpgradeItem(roleId, 1);

        if (IsRowing())
        {
            mInf.createRoadAndRole(true);
        }
    }

    public int GetRolesNum()
    {
        return 6;
    }

    /// <summary>
    /// Roles never upgraded report level 0 in the item data; this returns at least 1 so callers
    /// always get a playable level.
    /// </summary>
    public int GetRoleLevel(int roleId)
    {
        if (roleId < (int)ItemID.Role_1)
        {
            roleId += (int)ItemID.Role_1;
        }

        int level = ItemManager.instance.GetItem(roleId).Level;

        if (level <= 0)
        {
            level = 1;
        }

        return level;
    }

    public GameObject GetMaxRoleModel()
    {
        return LTUITest.instance.GetMaxRoleModel();
    }

    public GameObject GetBoatModelByLevel(int level)
    {
        return LTUITest.instance.GetBoatModelByLevel(level);
    }

    /// <summary>
    /// Stores the normalized role id; GetSelectedRoleId returns it and IsAllGet uses it to check
    /// the upgrade level.
    /// </summary>
    public void SelectRole(int roleId)
    {
        if (roleId < (int)ItemID.Role_1)
        {
            roleId += (int)ItemID.Role_1;
        }

        SelectRoleId = roleId;
    }

    public int GetSelectedRoleId()
    {
        return SelectRoleId;
    }

    /// <summary>
    /// Ids below ItemID.Equip_1 are treated as indexes and shifted, matching how EquipID is
    /// initialized.
    /// </summary>
    public void SelectEquip(int equipId)
    {
        if (equipId < (int)ItemID.Equip_1)
        {
            equipId += (int)ItemID.Equip_1;
        }

        EquipID = equipId;
    }

    public int GetSelectEquip()
    {
        return EquipID;
    }

    public bool PauseGame()
    {
        return mInf.PauseGame();
    }

    public void ResumeGame()
    {
        mInf.ResumeGame();
    }

    /// <summary>
    /// Closes the resurrect UI that matches the current mode and endless type, restores the play
    /// panels, then calls the interface's Resurrection in every case.
    /// </summary>
    public void PlayerResurrection()
    {
        if (instance.gameModel == GameModel.活动)
        {
            UIActivityCompetitionResurrectPanel.Hide();
        }
        else if (instance.gameModel == GameModel.无尽模式)
        {
            if (CurEndlessType == EndlessType.BossMode)
            {
                UIEndlessResurrectPanel.Hide();
            }
            else
            {
                UIEndlessResurrectPanelV2.Hide();
            }
            
        }
        else
        {
            //正常复活逻辑
            if (instance.gameModel == GameModel.NormalType)
            {
                UIManager.instance.HidePanel("ResurrectPanel");
                UIManager.instance.HidePanel("GameOverPanel");
                UIManager.instance.ShowPanel("GameRunPanel");
            }
            else//关卡复活逻辑
            {
                UIManager.instance.HidePanel("ResurrectPanel");
                UIManager.instance.ShowPanel("ModelLevelGamePanel");
            }
        }


        // Runs after the panel changes for every mode, so the game resumes with the play UI
        // already visible.
        mInf.Resurrection();

    }

    /// <summary>
    /// Declining resurrection swaps the resurrect panel for the game over panel and restores normal
    /// time scale in case play had been slowed or stopped.
    /// </summary>
    public void PlayerCancelSurrection()
    {

        UIManager.instance.HidePanel("ResurrectPanel");
        UIManager.instance.ShowPanel("GameOverPanel");


        Time.timeScale = 1;
    }

    /// <summary>
    /// Shared scene-switch preamble: sound is turned on, the menu music paused, and the current
    /// level id cleared to -1 before the load starts.
    /// </summary>
    public void GotoGameScene()
    {
        MusicManager.instance.TurnVolumeOn();
        MusicManager.instance.PauseBGM();

        ModelLevelManager.instance.CurLevelID = -1;

        // Each scene entry writes its own marker into G_DATA_SCENEID: -1 here, -2, -3 and -4 in
        // the other Goto methods.
        GameDataManager.setVal(G_DataType.G_DATA_SCENEID, -1);
        StartCoroutine(LoadGameScene());


    }
    public void GotoDaluandouScene()
    {
        MusicManager.instance.TurnVolumeOn();
        MusicManager.instance.PauseBGM();
        ModelLevelManager.instance.CurLevelID = -1;
        GameDataManager.setVal(G_DataType.G_DATA_SCENEID, -2);
        StartCoroutine(LoadDaluandouScene());


    }

    /// <summary>
    /// Loads the scene whose build index is the value of GameModel.怪兽大乱斗, behind the loading
    /// screen.
    /// </summary>
    IEnumerator LoadDaluandouScene()
    {

        // Recorded before the load starts so GetLevelLoadProgress already routes to the
        // interface's asset percent while loading.
        loadScene = (int)GameModel.怪兽大乱斗;

        UIManager.instance.HidePanel("RolesPanel", true);

        LoadGameSceneUI.Show(true);

        // Unused assets are freed before the next scene is requested.
        Resources.UnloadUnusedAssets();

        // The GameModel value doubles as the build index of the scene, so the enum and the build
        // list must stay in the same order.
        async = Application.LoadLevelAsync((int)GameModel.怪兽大乱斗);

        Debug.LogError("加载" + (int)GameModel.怪兽大乱斗);

        yield return async;


    }

    IEnumerator LoadGameScene()
    {

        loadScene = (int)GameModel.NormalType;

        UIManager.instance.HidePanel("RolesPanel", true);

        LoadGameSceneUI.Show(true);

        Resources.UnloadUnusedAssets();

        async = Application.LoadLevelAsync((int)GameModel.NormalType);

        Debug.LogError("加载" + (int)GameModel.NormalType);

        yield return async;


    }
	
	public void GoToLevelModelScene()
	{
        MusicManager.instance.TurnVolumeOn();
        MusicManager.instance.PauseBGM();

		UIManager.instance.HidePanel("RolesPanel", true);
		StartCoroutine(LoadLevelModelScene());
	}
	
	/// <summary>
	/// Loads the level-mode scene and waits one extra second after it finishes before the coroutine
	/// ends.
	/// </summary>
	IEnumerator LoadLevelModelScene()
	{
		
		loadScene = (int)GameModel.LevelModel;
		
		LoadGameSceneUI.Show(true);

        // At quality level 0 the menu panels are hidden and the menu music object is destroyed
        // before the load starts, so they are gone during loading.
        if (QualitySettings.GetQualityLevel() == 0)
        {
            UIManager.instance.HidePanel(ModelLevel_Gamelevel.Name, true);
            UIManager.instance.HidePanel("MainPanel", true);
            UIManager.instance.HidePanel("ModelLevelShowPanel", true);
            UIManager.instance.HidePanel("WeaponPanel", true);
            UIManager.instance.HidePanel("EquipmentPanel", true);
            UIManager.instance.HidePanel("RolesPanel", true);

            Destroy(MusicManager.instance.uiMusic.gameObject);
        }


        Resources.UnloadUnusedAssets();
		
		async = Application.LoadLevelAsync((int)GameModel.LevelModel);
		
		Debug.LogError("加载" + (int)GameModel.LevelModel);

        yield return async;

        // Runs after the scene load completes and delays only the end of this coroutine.
        yield return new WaitForSeconds(1f);
		
    }

    /// <summary>
    /// Set by GotoMenuScene and run by LoadMenuScene after the menu scene loads; when null, the
    /// main panel is shown instead.
    /// </summary>
    public OnMenuSceneLoaded callBack;

    /// <summary>
    /// Clears the gaming flag and restores time scale before loading, so a paused game does not
    /// carry a zero time scale into the menu.
    /// </summary>
    public void GotoMenuScene(OnMenuSceneLoaded _callBack = null)
    {
        UIManager.instance.HidePanel("GameRunPanel", true);
        GameDataManager.CurrentGaming = false;
        Time.timeScale = 1f;
        this.callBack = _callBack;
        StartCoroutine(LoadMenuScene());
    }

    /// <summary>
    /// Loads the main menu, hides the loading screen, starts menu music, then destroys all damage
    /// labels from the finished run before handing control to the callback or the main panel.
    /// </summary>
    IEnumerator LoadMenuScene()
    {

        loadScene = (int)GameModel.MainMenu;

        Time.timeScale = 1;

        LoadGameSceneUI.Show(false);
        async = Application.LoadLevelAsync((int)GameModel.MainMenu);
        Debug.LogError("加载" + (int)GameModel.MainMenu);
        yield return async;
        // Runs only after the async load has finished, so the loading screen stays up for the
        // whole load.
        LoadGameSceneUI.Hide();
        MusicManager.instance.PlayMenuBGM();

        // Labels created in the game scene are destroyed and both pools are emptied here, so the
        // next run starts with new lists.
        DeleteAllLabel();
        if (callBack != null)
        {
            callBack();
        }
        else
        {
            UIManager.instance.ShowPanel("MainPanel");

        }
    }

    public EndlessType CurEndlessType;

    /// <summary>
    /// Enters endless mode with scene marker -3 and sets CurEndlessType to BossMode, which
    /// PlayerResurrection reads to choose the resurrect panel.
    /// </summary>
    public void GotoEndlessScene(EndlessType eType = EndlessType.BossMode)
    {
        MusicManager.instance.TurnVolumeOn();
        MusicManager.instance.PauseBGM();

        ModelLevelManager.instance.CurLevelID = -1;

        GameDataManager.setVal(G_DataType.G_DATA_SCENEID, -3);
        CurEndlessType = EndlessType.BossMode;
        StartCoroutine(LoadEndlessScene((int)GameModel.BossEndless));
    }

    /// <summary>
    /// Shared loader for the endless scenes; the scene index is stored in loadScene first and then
    /// used for the async load.
    /// </summary>
    IEnumerator LoadEndlessScene(int sceneId)
    {
        loadScene = sceneId;
        UIManager.instance.HidePanel("RolesPanel", true);
        LoadGameSceneUI.Show(true);

        Resources.UnloadUnusedAssets();

        // Loads by the stored index, so GotoEndlessScene and GotoTowerEndlessScene decide the
        // scene only through their argument.
        async = Application.LoadLevelAsync(loadScene);

        Debug.LogError("加载" + loadScene);

        yield return async;
    }

    private int upgradeRoleId;

    public void GotoTowerEndlessScene()
    {
        MusicManager.instance.TurnVolumeOn();
        MusicManager.instance.PauseBGM();

        ModelLevelManager.instance.CurLevelID = -1;
        GameDataManager.setVal(G_DataType.G_DATA_SCENEID, -4);

        StartCoroutine(LoadEndlessScene((int)GameModel.MazeEndLess));
    }


    /// <summary>
    /// Only the menu load reports Unity's async progress; every other scene reports the interface's
    /// asset-loading percent.
    /// </summary>
    public float GetLevelLoadProgress()
    {
        if (loadScene == (int)GameModel.MainMenu)
        {
            return async.progress;
        }
        else
        {
            return instance.mInf.getLoadAssetPercent();
        }
    }

    /// <summary>
    /// Adds up the Count of every item tagged "card"; with no card items the loop does not run and
    /// the result is 0.
    /// </summary>
    public int GetItemTotalCount()
    {
        List<Item> cardItems = ItemManager.instance.getItemsByTag("card");

        int nRet = cardItems.Count;

        int totalCount = 0;

        for (int i = 0; i < nRet; ++i)
        {
            totalCount += cardItems[i].Count;
        }

        return totalCount;
    }


    public bool IsMute
    {
        get
        {
            return PlayerUtils.GetInt("IsMute", 0) == 1;
        }
        set
        {
            PlayerUtils.Save("IsMute", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Resurrection entry that remembers a result callback: the first resurrect is free, iOS buys
    /// through PayTools and other platforms through PaymentManager with request code 30.
    /// </summary>
    public void PayPlayerResurrection(PayPos pos, CallBack_Void_B result = null)
    {
        // Stored before any branch, so OnResurrectResult can report to it whether the result comes
        // at once or later from a payment callback.
        onResurrectResult = result;
        LogSender.SaveIntentPayInfo((PayReason)1, (int)ItemID.Resurrect_1, 1, 8, pos);
        int price = ItemManager.instance.GetItem(ItemID.Resurrect_1).price;
        PayPrice payPrice = PayTools.GetPrice(price);

        // IsFirstResurrect counts earlier resurrections; 0 means none yet, so this one succeeds at
        // once with no payment.
        if (IsFirstResurrect == 0)
        {
            OnResurrectResult(true, 1, 1);
        }
        else
        {
            // On iOS only a successful purchase triggers OnResurrectResult, so a failed purchase
            // never reaches the stored callback.
            if (DataController.IsIos)
            {
                int payItemId = (int)ItemID.Resurrect_1;
                int payCount = price;
                int payGameNum = 1;
                PayPos callPos = PayPos.GotoResurrect;
                PayTools.BuyItem(payItemId, payCount, payGameNum, callPos, (_result) => {
                    if (_result)
                    {
                        OnResurrectResult(_result, -1, -1);
                    }
                });
            }
            else
            {

                // The second resurrect (count 1) asks for quantity 1, except on channel AZ_CH;
                // later ones ask for quantity 2.
                if (IsFirstResurrect == 1 && GameDataManager.getCurrentChannel() != GameChannel.AZ_CH)
                {
                    PaymentManager.instance.StartBuyItem(30, (int)ItemID.Resurrect_1, 1, OnResurrectResult);
                }
                else
                {
                    PaymentManager.instance.StartBuyItem(30, (int)ItemID.Resurrect_1, 2, OnResurrectResult);
                }
            }
        }

        return;


    }

    /// <summary>
    /// Resurrection entry without a callback: the first resurrect is free, level 1 of level mode is
    /// free without counting, and the rest are paid either through the platform or from an in-game
    /// currency.
    /// </summary>
    public void PayResurrect(PayPos pos)
    {
        // Cleared so that a callback left by an earlier PayPlayerResurrection does not fire for
        // this payment.
        onResurrectResult = null;
        LogSender.SaveIntentPayInfo((PayReason)1, (int)ItemID.Resurrect_1, 1, 8, pos);
        int price = ItemManager.instance.GetItem(ItemID.Resurrect_1).price;
        PayPrice payPrice = PayTools.GetPrice(price);

        // Passing num -99 on the free level-1 path tells OnResurrectResult not to raise the
        // resurrect counter.
        if (IsFirstResurrect == 0)
        {
            OnResurrectResult(true, 1, 1);
        }
        else
        if (ModelLevelManager.instance.CurLevelID == 1&&instance.gameModel==GameModel.LevelModel)
        {
            OnResurrectResult(true, 1, -99);
        }
        else
        {
            // When the second resurrect is paid in currency, a fixed 50 of the price item is
            // spent; later ones use payNum from the price table.
            if (IsFirstResurrect == 1 && GameDataManager.getCurrentChannel() != GameChannel.AZ_CH)
            {
                if (payPrice.payType == PayType.CallPlatform)
                {
                    PaymentManager.instance.StartBuyItem(30, (int)ItemID.Resurrect_1, 1, OnResurrectResult);
                }
                else
                {
                    // When the player has enough currency it is spent and the resurrect succeeds
                    // at once, with no purchase round trip.
                    if (ItemManager.instance.UseItem(payPrice.itemId, 50))
                    {
                        OnResurrectResult(true, -1, -1);
                    }
                    else
                    {
                        // Request code -1 routes the purchase result to ResurrectLackOfCurrency,
                        // which retries this method once the currency has been bought.
                        PaymentManager.instance.StartBuyItem(-1, payPrice.itemId, 50, ResurrectLackOfCurrency);
                    }
                }

            }
            else
            {
                // Later resurrects use the price table's payNum when paying in currency, and
                // lessBuyNum as the amount to buy when short.
                if (payPrice.payType == PayType.CallPlatform)
                {
                    PaymentManager.instance.StartBuyItem(30, (int)ItemID.Resurrect_1, 2, OnResurrectResult);
                }
                else
                {
                    if (ItemManager.instance.UseItem(payPrice.itemId, payPrice.payNum))
                    {
                        OnResurrectResult(true, -1, -1);
                    }
                    else
                    {
                        PaymentManager.instance.StartBuyItem(-1, payPrice.itemId, payPrice.lessBuyNum, ResurrectLackOfCurrency);
                    }
                }

            }
        }


    }



    /// <summary>
    /// After a successful currency purchase the whole resurrect payment is run again, now able to
    /// spend the new balance; a failed purchase ends here silently.
    /// </summary>
    void ResurrectLackOfCurrency(bool result,int cid,int num)
    {
        if(result)
        {
            PayResurrect(PayPos.GotoResurrect);
        }

    }


    /// <summary>
    /// Central result handler: on success it counts the resurrect and revives the player, then on
    /// either outcome reports to any stored callback.
    /// </summary>
    void OnResurrectResult(bool result,int cid,int num)
    {
        if (result)
        {
            // The -99 marker from the free level-1 resurrect keeps the counter unchanged, so the
            // next paid tier is not advanced.
            if (num != -99) IsFirstResurrect++;

            PlayerResurrection();


        }

        // Runs whether or not the result succeeded, so callers learn about failures as well.
        if (onResurrectResult != null)
        {
            onResurrectResult(result);
        }
    }

    /// <summary>
    /// Persistent resurrect counter despite its name: 0 means none used, and each successful
    /// counted resurrect raises it by one.
    /// </summary>
    public int IsFirstResurrect
    {
        get
        {
            return PlayerUtils.GetInt("UIIsFirstResurrect", 0);
        }
        set
        {
            PlayerUtils.Save("UIIsFirstResurrect", value);

        }
    }
    /// <summary>
    /// Builds a display item for the resurrect price: coins take precedence over diamonds, and when
    /// neither price is positive an empty Item with itemId -1 is returned.
    /// </summary>
    public Item CalcResurrecCost() 
    {
        Item item = new Item();

        Item rItem = ItemManager.instance.GetItem((int)ItemID.Resurrect_1);


        PayConfigItem payCfg = PayConfigManager.getPayConfig(rItem.price);

        ItemID payItemId = (ItemID)0;
        int payItemCount = 0;

        // Coin price is checked first, so a config with both prices shows only the coin cost.
        if (payCfg.priceInCoin > 0)
        {
            payItemId = ItemID.Gold_1;
            payItemCount = payCfg.priceInCoin;
        }
        else if (payCfg.priceInDiamond > 0)
        {
            payItemId = ItemID.JewelContain;
            payItemCount = payCfg.priceInDiamond;
        }

        // The enum value 0 serves as the marker for no price found.
        if (payItemId == (ItemID)0)
        {
            item.itemId = -1;
        }
        else
        {
            item = ItemManager.instance.CloneItem((int)payItemId, payItemCount);
        }



        return item;

    }



    /// <summary>
    /// Spends JewelContain for an in-run prop: on success it grants 2 shields or 4 of any other
    /// prop and applies the prop at once if the run panel is showing; otherwise it opens the
    /// diamond shop.
    /// </summary>
    public void PayBuyProp(PropType type, PayPos pos)
    {
        LogSender.SaveIntentPayInfo((PayReason)1, (int)type, -1, -1, pos);

       Item propItem  =ItemManager.instance.GetItem((int)type);

        PayConfigItem payCfg = PayConfigManager.getPayConfig(propItem.price);

        // Coin price wins when both are set; with no positive price the count stays 0.
        int payItemCount = 0;
        
        if(payCfg.priceInCoin>0)
        {
            payItemCount = payCfg.priceInCoin;
        }
        else if(payCfg.priceInDiamond>0)
        {
            payItemCount = payCfg.priceInDiamond;
        }


        if (ItemManager.instance.UseItem(ItemID.JewelContain,payItemCount))
        {
            // Shield gives 2 and any other prop 4; the SDK purchase report uses the same quantity.
            if (type == PropType.Shield)
            {
                ItemManager.instance.AddItem((int)type, 2);
                SDKManager.instance.sdkInstance.buy(ItemManager.instance.GetItem((int)type).name,2,"钻石",20);
            }
            else
            {
                ItemManager.instance.AddItem((int)type, 4);
                SDKManager.instance.sdkInstance.buy(ItemManager.instance.GetItem((int)type).name, 4, "钻石", 20);
            }


            GameObject runPanel = UIManager.instance.GetPanel("GameRunPanel");

            // The prop is applied only while the run panel is active, and otherwise waits in the
            // inventory.
            if (runPanel != null && runPanel.activeSelf)
            {
                runPanel.SendMessage("UseProp", type);
            }

        }
        else
        {
            // Magnet and Shield open shop offers 41 and 42; any other prop falls back to the
            // default type with gift id -1.
            int giftId = -1;
            BuyDiamondType buyDiamondType = BuyDiamondType.Type_2_d20;
            if (type == PropType.Magnet)
            {
                giftId = 41;
                buyDiamondType = BuyDiamondType.Type_d20_magnet4;
            }
            else if (type == PropType.Shield)
            {
                giftId = 42;
                buyDiamondType = BuyDiamondType.Type_d20_shield4;
            }

            BuyDiamondUI.Show(giftId, buyDiamondType, null, 500);
        }
    }

    /// <summary>
    /// Store prop purchase at a fixed 20 JewelContain. Magnet gives 4, Shield gives 2 and
    /// StartRideShark gives 2.
    /// </summary>
    public void PayBuyPropInStore(PropType type, PayPos pos)
    {
        LogSender.SaveIntentPayInfo((PayReason)1, (int)type, -1, -1, pos);

        switch (type)
        {
            case PropType.Magnet:
                {
                    if (ItemManager.instance.UseItem(ItemID.JewelContain, 20))
                    {
                        ItemManager.instance.AddItem((int)ItemID.Magnet , 4);
                        UIManager.instance.showAlertTip("获得4个吸铁石");

                        SDKManager.instance.sdkInstance.buy("吸铁石",4,"钻石",20);

                    }
                    else
                    {

                        // When short of JewelContain the diamond shop opens with an offer for the
                        // same prop; nothing is spent and no item is granted.
                        BuyDiamondUI.Show((int)GiftListId.GiftId_MagentWith4, BuyDiamondType.Type_d20_magnet4, null, 500);
                    }

                    break;
                }

            case PropType.Shield:
                {
                    if (ItemManager.instance.UseItem(ItemID.JewelContain, 20))
                    {
                        ItemManager.instance.AddItem((int)ItemID.Shield, 2);
                        UIManager.instance.showAlertTip("获得2个护盾");

                        SDKManager.instance.sdkInstance.buy("护盾", 2, "钻石", 20);
                    }
                    else
                    {
                        BuyDiamondUI.Show((int)GiftListId.GiftId_ShieldWith2, BuyDiamondType.Type_d20_shield4, null, 500);
                    }
                    break;
                }

            case PropType.StartRideShark:
                {
                    if (ItemManager.instance.UseItem(ItemID.JewelContain, 20))
                    {
                        ItemManager.instance.AddItem((int)ItemID.StartRide, 2);
                        UIManager.instance.showAlertTip("获得2个鲨鱼冲刺");

                        SDKManager.instance.sdkInstance.buy("鲨鱼冲刺", 2, "钻石", 20);
                    }
                    else
                    {
                        BuyDiamondUI.Show((int)GiftListId.GiftId_SharkWith2, BuyDiamondType.Type_d20_shark2, null, 500);
                    }
                    break;
                }

            default:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Handles every payment result by request code; codes whose case returns keep the current game
    /// state, while codes that break, or are not listed, end with ReverseGameState.
    /// </summary>
    public void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData) {
        if (resultCode == Payment.RESULT_OK)
        {
            BuyCoinUI.Hide();
            BuyDiamondUI.Hide();
            // On success, codes 1–5, 10, 12, 13, 140 and 150 return at once with no extra action
            // and skip ReverseGameState.
            switch (requestCode)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 10:
                case 12:
                case 13:
                case 140:
                case 150:
                    return;
                // Codes 11 and 20 act on upgradeRoleId, so that field must be set before such a
                // payment starts.
                case 11:
                    UpgradeRole(upgradeRoleId);
                    return;
                case 20:
                    UpgradeMax(upgradeRoleId);
                    return;
                // Resurrect purchase: the revive runs first, then one Resurrect_1 is used and 10
                // JewelContain are added.
                case 30:
                    PlayerResurrection();
                    ItemManager.instance.UseItem(ItemID.Resurrect_1, 1);
                    ItemManager.instance.AddItem((int)ItemID.JewelContain, 10);
                    return;
                // Codes 31 to 33 run the resurrect payment again, close their tip panel and add
                // 10, 40 or 70 JewelContain; since PayPlayerResurrection is called without a
                // callback, any earlier callback is replaced with null.
                case 31:
                    PayPlayerResurrection(PayPos.GotoResurrect);
                    UIManager.instance.HidePanel("BuyDiamondTipOnResurrection6Panel");
                    ItemManager.instance.AddItem((int)ItemID.JewelContain, 10);
                    return;
                case 32:
                    PayPlayerResurrection(PayPos.GotoResurrect);
                    UIManager.instance.HidePanel("BuyDiamondTipOnResurrection6Panel");
                    ItemManager.instance.AddItem((int)ItemID.JewelContain, 40);
                    return;
                case 33:
                    PayPlayerResurrection(PayPos.GotoResurrect);
                    UIManager.instance.HidePanel("BuyDiamondTipOnResurrection12Panel");
                    ItemManager.instance.AddItem((int)ItemID.JewelContain, 70);
                    return;
                case 34:
                    PayPlayerResurrection(PayPos.GotoResurrect);
                    return;
                // Codes 40 to 50 and 101 use break rather than return, so ReverseGameState runs
                // after them.
                case 40:
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("UseProp", PropType.StartRideShark);
                    break;
                case 41:
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("UseProp", PropType.Magnet);
                    break;
                case 42:
                    UIManager.instance.GetPanel("GameRunPanel").SendMessage("UseProp", PropType.Shield);
                    break;
                case 43:
                    PayBuyPropInStore(PropType.StartRideShark, (PayPos)12);
                    break;
                case 44:
                    PayBuyPropInStore(PropType.Magnet, (PayPos)12);
                    break;
                case 45:
                    PayBuyPropInStore(PropType.Shield, (PayPos)12);
                    break;
                case 46:
                    if (IsRowing())
                    {
                        mInf.setDoubleCoin(true);
                    }
                    break;
                case 50:
                    UIManager.instance.showAlertTip("获得护盾x5 \n吸铁石x5 \n鲨鱼冲刺x5 \n钻石x20");
                    ItemManager.instance.AddItem((int)ItemID.Shield, 5);
                    ItemManager.instance.AddItem((int)ItemID.Magnet, 5);
                    ItemManager.instance.AddItem((int)ItemID.StartRide, 5);
                    ItemManager.instance.AddItem((int)ItemID.JewelContain, 20);
                    break;
                case 101:
                    {
                        GameObject storePanel = UIManager.instance.GetPanel("StorePanel");
                        if (storePanel != null && storePanel.activeSelf)
                        {
                            storePanel.GetComponent<StoreUI>().ShowCoinAnim();
                        }
                        break;
                    }
                case 130:
                    if (LotteryUI.instance != null && LotteryUI.instance.gameObject.activeSelf)
                    {
                        LotteryUI.instance.OnStart();

                    }
                    break;
                // Gives one copy of each of items 31 to 34 that the player has none of, leaving
                // owned ones unchanged, then hides the gift panel.
                case 141:
                    {
                        int i = 0;
                        for (; i < 4; i++)
                        {
                            if (ItemManager.instance.GetItem(31 + i).Count <= 0)
                            {
                                ItemManager.instance.AddItem(31 + i, 1);
                            }

                        }
                        UIManager.instance.HidePanel("GifPanel", false);
                        break;
                    }
                default:
                    break;
            }
        }
        else
        {
            BuyCoinUI.Hide();
            BuyDiamondUI.Hide();
            // On failure both shop screens are hidden; the listed codes return without
            // ReverseGameState, and any other code falls through to it.
            switch (requestCode)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 10:
                case 11:
                case 12:
                case 13:
                case 20:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 50:
                case 130:
                case 140:
                case 141:
                case 150:
                    return;
                default:
                    break;
            }
        }
        // Reached only by success codes that break, unlisted success codes, and unlisted failure
        // codes.
        ReverseGameState();
    }

    public void ReverseGameState()
    {
        mInf.ReverseGameState();

    }

    public void SaveGameStateAndPause()
    {
        mInf.SaveGameStateAndPause();
    }

    public bool IsGameRunState()
    {
        return mInf.IsGameRunState() ;
    }
    
    /// <summary>
    /// Random.Range with ints excludes the maximum, so the result lies from CardMinDistance to
    /// CardMaxDistance − 1.
    /// </summary>
    public int GetNextCardDistance()
    {
        return UnityEngine.Random.Range(ItemDropMgr.instance.CardMinDistance, ItemDropMgr.instance.CardMaxDistance);
    }

    public int AcquriedToyCardDistance
    {
        get { return acquiredToyCardDistance; }
        set { acquiredToyCardDistance = value; }
    }
        public int DisCheck
    {
        get { return disCheck; }
        set { disCheck = value; }
    }

    public bool IsPre1000
    {
        get { return isPre1000; }
        set { isPre1000 = value; }
    }

    /// <summary>
    /// Inspector switch: when set, IsTowerTutorial always reports false whatever is stored.
    /// </summary>
    [UniName("选中关闭塔防引导")]
    public bool IsCloseTowerTutorial = false;
    
    /// <summary>
    /// True until the tutorial is marked done; the setter ignores its value and always stores 1, so
    /// any assignment marks it done.
    /// </summary>
    public bool IsTowerTutorial
    {
        get
        {
            if (IsCloseTowerTutorial)
            {
                return false;
            }
            else
            {
                return PlayerUtils.GetInt("UIIsTowerTutorial", 0) == 0;
            }     
        }
        set
        {
            PlayerUtils.Save("UIIsTowerTutorial", 1);
        }
    }
    [UniName("选中关闭召唤引导")]
    public bool IsCloseCallAtmTutorial = false;

    /// <summary>
    /// The stored value is inverted: 0 means the tutorial is still pending, so setting true writes
    /// 0 and setting false writes 1.
    /// </summary>
    public bool IsCallUltraTutorial
    {
        get
        {
            if (IsCloseCallAtmTutorial)
            {
                return false;
            }
            else
            {
                return PlayerUtils.GetInt("UIIsCallUltraTutorial", 0) == 0;
            }    
        }
        set
        {
            PlayerUtils.Save("UIIsCallUltraTutorial", value ? 0 : 1);
        }
    }

    /// <summary>
    /// Any scene other than "Menu" counts as a run, which gates the road-and-role rebuild in the
    /// upgrade methods and the double-coin grant.
    /// </summary>
    public bool IsRowing()
    {
        if (Application.loadedLevelName != "Menu")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #region 胜利条件显示-距离敌人
    public Vector3 GetEnemyPosition()
    {
        return new Vector3(0,0,0);
    }

    //更新敌人的通知
    public void SetEnemyPosition(Vector3 enemyPosition, int distance)
    {
        //目前模式是关卡模式-》抓捕
        //更新进度条信息
        if (UI_ModelLevelGamePanel.instance != null)
        {
            UI_ModelLevelGamePanel.instance.SetCatchProcess(distance);
        }
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowTargetEnemy(enemyPosition, distance);
        }
        else
        {

        }
    }
    //距离与敌人距离更新逻辑（非保卫模式不需要坐标信息，因为预警UI需要射击中心判断，返回碰撞点，但是射击中心是射线，转换起来进度条更新多绕一条路，就不处理了）
    public void SetEnemyPosition( int distance)
    {
        //目前模式是关卡模式-》抓捕
        //更新进度条信息
        if (UI_ModelLevelGamePanel.instance != null)
        {
            UI_ModelLevelGamePanel.instance.SetCatchProcess(distance);
        }

    }

    /// <summary>
    /// GetPanel("GameRunPanel") must return a panel here, since its activeSelf is read without a
    /// null check.
    /// </summary>
    public void SetIsShowEnemy(bool isShow)
    {

        if (UIManager.instance.GetPanel("GameRunPanel").activeSelf)
        {
            

            GameRunUI.instance.SetEnemyShow(isShow);
        }
        else
        {
        }

    }
    #endregion


    #region 准星显示
    public void SetIsShowCross(bool isShow)
    {
        if (GameRunUI.instance != null)
        {

            GameRunUI.instance.SetCrossShow(isShow);
        }
        else
        {

        }

    }

    public void SetCrossPosition(Vector3 position, bool isLoading, bool isFlash)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.SetCroseePosition(position, isLoading, isFlash);
        }
        else
        {

        }

    }

    public void UpdateCross(bool isLoading, bool isFlash)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.UpdateCross(isLoading, isFlash);
        }
        else
        {
            Debug.Log("GameRunUI.instance = null ");
        }
    }


    #endregion

    #region 受击效果
    public void PlayBossAttact()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.PlayHurtParticle();
        }
        else
        {

        }
    }
    #endregion
    public void TapClickItem(int id = 0)
    {

    }

    #region RestFull

    public void ShowBlankView(float time)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowBlankView(time);
        }

    }
    
    public void ShowWaterView(float time = 0.5f)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowWaterAnima(time);
        }
    }

    #endregion


    /// <summary>
    /// The setter ignores its value and stores 1, so once assigned, the flag stays true.
    /// </summary>
    public bool HasChooseDifficult
    {
        get
        {
            return PlayerUtils.GetInt("HasChooseDifficult", 0) != 0;
        }
        set
        {
            PlayerUtils.Save("HasChooseDifficult", 1);
        }
    }

    /// <summary>
    /// Difficulty defaults to 2 when nothing has been saved.
    /// </summary>
    public int UIGameDifficulty
    {
        get
        {
            return PlayerUtils.GetInt("UIGameDifficulty", 2);
        }
        set
        {
             PlayerUtils.Save("UIGameDifficulty", value);
        }
    }

    /// <summary>
    /// Stopping the coroutine by name before starting it leaves only one pending animation call
    /// when the method is called quickly in a row.
    /// </summary>
    public void PlayPlayerAni()
    {
        StopCoroutine("PlayPlayerAnim");
        StartCoroutine("PlayPlayerAnim");
    }
    IEnumerator PlayPlayerAnim()
    {

        yield return new WaitForSeconds(0.01f);
        
            // Integer Random.Range excludes the upper bound, so the animation index is 1 or 2.
            mInf.PlayRoleChoiceAnima(UnityEngine.Random.Range(1, 3));
    }

    /// <summary>
    /// Same restart pattern as PlayPlayerAni, passing the pet id through the string-named
    /// coroutine.
    /// </summary>
    public void PlayPetAnim(int petId)
    {
        StopCoroutine("doPlayIdleAni");
        StartCoroutine("doPlayIdleAni", petId);
    }

    IEnumerator doPlayIdleAni(int id)
    {
        yield return new WaitForSeconds(0.01f);
        
            LTUIInterface.instance.mInf.PlayChoiceAnima(id);
    }


    IEnumerator PlayNeedPetAnim()
    {

        yield return new WaitForSeconds(0.1f);

        LTUIInterface.instance.mInf.PlayNeedPetAni();
    }
    [ContextMenu("测试物品增加")]
    public void TestAddItem()
    {
        ItemManager.instance.AddItem(itemid, addCount);

    }

    public ItemID itemid = (ItemID)1150;
    public int addCount = 1;

    public bool LuckyPrice = false;
    public int[] luckOpenTypes = new int[] { (int)UILuckType.Normal};
    bool UIIsLastTimeLuckyOpen =false;



    bool isTestPet = false;

    public void ShowTestPetPanl()
    {
        IsTestPet = true;
        GameRunUI.instance.mGuidUI.Show(true);
    }

    public bool IsTestPet
    {
        get
        {
            return isTestPet;
        }
        set
        {
            isTestPet = value;
        }
    }

    public bool ShowTipUI(bool IsWin)
    {

        return false;
    }

    /// <summary>
    /// True when all pets are owned, all roles unlocked, the selected role is at level 5 or above
    /// and, if a pet is on the boat, that pet's evolution level is 5 or above.
    /// </summary>
    public bool IsAllGet()
    {

        bool allpet = PetManager.SharedPetManager().IsAllPetGot();

        bool allrole = RoleManager.instance.IsAllRoleUnlock();

        // Only the selected role's level is checked; GetSelectedRoleId returns 0 until SelectRole
        // has been called.
        bool allupgrade = ItemManager.instance.GetItem(instance.GetSelectedRoleId()).Level >= 5;

        //每一个角色升满级
        //所有宠物获得


        if (PetManager.SharedPetManager().m_OnBoatPetId != -1)
        {
            // The pet condition applies only when m_OnBoatPetId is not -1, the marker for no pet
            // on the boat.
            bool allPetup = PetManager.SharedPetManager().GetPetAttribute(PetManager.SharedPetManager().m_OnBoatPetId).m_EvoLevel >= 5;
            return (allpet == true && allPetup == true && allrole == true && allupgrade == true);
        }
        else
        {
            return (allpet == true && allrole == true && allupgrade == true);
        }

    }

    /// <summary>
    /// Uses the absolute z of the top panel's local position as its depth, so −600 and 600 both
    /// give 600.
    /// </summary>
    public int GetTopDepth()
    {
        return (int)Mathf.Abs(UIManager.instance.GetTopPanel().transform.localPosition.z);
    }

    //支付调用
    public static void OnPayEvent(bool isReq)
    {
        // Only a request event pauses, and only while the game is running; a non-request event
        // does nothing.
        if (isReq)
        {
            if (instance.IsGameRunState())
            {
                instance.SaveGameStateAndPause();
            }

        }
    }

    [ContextMenu("显示提示文本第几波小怪即将来临")]
    public void Showssss()
    {

    }

    /// <summary>
    /// In 怪兽大乱斗 mode the alert always shows; in other modes it shows only when both panels exist
    /// and the level type is LevelType_XP.
    /// </summary>
    public void ShowTowerAlert(int  waveId = 1, int monsterNum = 10,int maxWave = 3)
    {
        if (instance.gameModel == GameModel.怪兽大乱斗)
        {
            GameRunUI.instance.ShowTowerAlertLabel(waveId, monsterNum, maxWave);
            return;
        }

        if (GameRunUI.instance != null && UI_ModelLevelGamePanel.instance != null)
        {
            if (UI_ModelLevelGamePanel.instance.message.levelType == LevelType.LevelType_XP)
            {
                GameRunUI.instance.ShowTowerAlertLabel(waveId,monsterNum,maxWave);
            }
        }
    }

    [ContextMenu("显示召唤飞船按钮")]
    public void ShowDriverButton()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowDriverButton();
        }
    }

    [ContextMenu("切换塔防模式UI布局")]
    public void ChangeTowerUIModel()
    {
        Debug.Log("ChangeTowerUIModel");
        if (instance.gameModel == GameModel.怪兽大乱斗)
        {

            Debug.Log("怪兽大乱斗");
            if (GameRunUI.instance != null)
            {
                GameRunUI.instance.ShowTowerSkillModel();
            }
            return;
        }


        if (GameRunUI.instance != null && UI_ModelLevelGamePanel.instance != null)
        {

            Debug.Log("instance != null");
            if (UI_ModelLevelGamePanel.instance.message.levelType == LevelType.LevelType_XP)
            {
                Debug.Log("call showTower");
                GameRunUI.instance.ShowTowerSkillModel();
                UI_ModelLevelGamePanel.instance.HideNormalModel();
            }
        }
    }

    

    [ContextMenu("改变自己")]
    public void ChangeTarget()
    {
        if (UI_ModelLevelGamePanel.instance != null)
        {
            UI_ModelLevelGamePanel.instance.ChangeTarget();

            // The tower UI is confirmed five seconds later through Invoke, using the method name.
            Invoke("ConfirmTowoerUI",5f);
        }
    }

    void ConfirmTowoerUI()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ConfirmTowerSkillNormal();
        }
    }

    public void UpdateBossBlood(float curBlood,float maxBlood)
    {
        if (UI_ModelLevelGamePanel.instance != null)
        {
            UI_ModelLevelGamePanel.instance.SetBossBlood(curBlood, maxBlood) ;
        }

    }

    public void ShowBossModelTarget()
    {



    }

    [ContextMenu("显示对应塔防引导")]
    public void ShowTowerTutorial()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.mGuidUI.ShowTextPanel(testTutorialType);
        }

    }

    public UITutorialType testTutorialType;

    public void HideSkillBtn()
    {
        if (GameRunUI.instance != null)
        {
           GameRunUI.instance.HideSkillBtn();
        }
    }
    
    public void ShowBossGuidUI()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.mGuidUI.rlContent.SetActive(true); 
            GameRunUI.instance.mGuidUI.blackBac.SetActive(false);
            GameRunUI.instance.mGuidUI.ShowTip("射击能量结,对boss造成大量伤害!");
            MusicManager.instance.PlayBossGuid();
        }
    }

    public void CloseBossGuidUI()
    {
        if (GameRunUI.instance != null)
        {

            GameRunUI.instance.mGuidUI.rlContent.SetActive(false);
        }
    }

    [ContextMenu("打印对应ID")]
    void PrintId()
    {
        Debug.Log("weapon strat Id is   " + (int)ItemID.Wp_pistol +"equip "+ (int)ItemID.Equip_1);
    }


    public void ShowSenvenDay()
    {

    }

    void showsenvenday()
    {
    }

    public bool IsCgStartPlay
    {
        get
        {
            return PlayerUtils.GetInt("IsCgStartPlay") != 0;
        }
        set
        {
            PlayerUtils.Save("IsCgStartPlay", value ? 1 : 0);
        }
    }

    //观看cg获得新手礼包权限
    public void SetNewPlayerGift()
    {
        int clickNewPlayCgGiftIntValue = PlayerUtils.GetInt("UINewPlayerGifFirst", 0);
        PlayerUtils.Save("UINewPlayerGifFirst", (clickNewPlayCgGiftIntValue + 1));
    }

    //获得是否看过新手ＣＧ
    public bool IsGetNewPlayerGift()
    {
        int clickNewPlayCgGiftIntvalue = PlayerUtils.GetInt("UINewPlayerGifFirst", 0);
        return clickNewPlayCgGiftIntvalue >= 1;
    }



    /// <summary>
    /// Activity mode is checked against the stored game type, while the endless check reads the
    /// gameModel field; every other mode uses the generic resurrect panel.
    /// </summary>
    public void ShowResurrect()
    {
        GameModel tNmodel = (GameModel)GameDataManager.getVali(G_DataType.G_DATA_GAMETYPE);

        if (tNmodel == GameModel.活动)
        {
            UIActivityCompetitionResurrectPanel.Show();
        }
        else if (gameModel == GameModel.无尽模式)
        {
            UIEndlessResurrectPanel.Show(300);
        }
        else
        {
            UIManager.instance.ShowPanel("ResurrectPanel");
        }

    }

    public void OnGameEnd(bool isGameWin,int point)
    {
        GameModel tNmodel = (GameModel)GameDataManager.getVali(G_DataType.G_DATA_GAMETYPE);

        if (tNmodel == GameModel.活动)
        {
            UIActivityCompetitionResultPanel.Show(isGameWin);
        }
    }


    public string SetNickName
    {
        get
        {
            return PlayerUtils.GetString("UIPlayerNickName");
        }
        set
        {
            PlayerUtils.Save("UIPlayerNickName", value);
        }
    }


    bool takeWeaponFlag = false;
    public bool IsRoleTakeWeapon
    {
        set
        {
            takeWeaponFlag = value;
        }
        get
        {
            return takeWeaponFlag;
        }
    }

    /// <summary>
    /// True until anything is assigned: the setter stores 1 whatever its value, after which the
    /// getter returns false.
    /// </summary>
    public bool IsFirstEnterGame
    {
        get
        {
            int tVaule = PlayerUtils.GetInt("IsFirstEnterGame");
            return tVaule == 0;
        }
        set
        {
            PlayerUtils.Save("IsFirstEnterGame", 1);
        }
    }

 

    /// <summary>
    /// Same one-way pattern as IsFirstEnterGame: any assignment stores 1 and the getter turns
    /// false.
    /// </summary>
    public bool UIIsTaskFirst
    {
        get
        {
            return PlayerUtils.GetInt("UIIsTaskFirst") == 0;
        }
        set
        {
            PlayerUtils.Save("UIIsTaskFirst", 1);
        }
    }

    /// <summary>
    /// Stored as given, with 0 when nothing has been saved.
    /// </summary>
    public int TowerPropBuyCount
    {
        get
        {
            return PlayerUtils.GetInt("UITowerPropBuyCount", 0);
        }
        set
        {
           PlayerUtils.Save("UITowerPropBuyCount", value);
        }
    }

    public bool IsLuckyPriceOpen()
    {
        return LuckyPrice;
    }

    /// <summary>
    /// A lucky offer type is open only for players with no charges, when the SDK check is false,
    /// and when the server list names the type.
    /// </summary>
    public bool GetLuckIsOpen(UILuckType _type)
    {
        if (PaymentManager.instance.getChargeCount()>0||JoymengManager.instance.joymengSDK.IsCX())
        {
            return false;
        }

        // The server parameter is a comma-separated list of UILuckType values; "1,3" opens types 1
        // and 3 and no others.
        string typesId = ServerData.GetStringParam("UILuckyTyesId", "");


        if (typesId == null || typesId == "")
        {
            return false;
        }
        // Every entry must be an integer: int.Parse throws on empty or non-numeric parts, so
        // "1,,3" fails.
        string[] typeStrs = typesId.Split(',');

        // Rebuilt on each call, so the inspector value of luckOpenTypes is replaced by the server
        // list.
        luckOpenTypes = new int[typeStrs.Length];

        for (int i=0;i<typeStrs.Length;i++)
        {
            luckOpenTypes[i] = int.Parse(typeStrs[i]);
        }

        int type = (int)_type;

        for(int i=0;i<luckOpenTypes.Length;i++)
        {
            if(type == luckOpenTypes[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both accessors share one flag whatever the luck type argument is.
    /// </summary>
    public bool GetLastTimeOpen(UILuckType _type)
    {
        return UIIsLastTimeLuckyOpen;
    }

    public void SetLastTimeOpen(bool value, UILuckType _type)
    {
        UIIsLastTimeLuckyOpen = value;
    }

    //总时间 
    public int GetLuckTotalTime()
    {
        return 120;//长时间;
    }
    
    public bool HasQihuLogin
    {
        get
        {
            return PlayerUtils.GetInt("UIHasQihuLogin") != 0;
        }
        set
        {
            PlayerUtils.Save("UIHasQihuLogin", 1);
        }
    }
    /// <summary>
    /// Keyed by the enum name, so each luck type has its own begin time; with nothing stored the
    /// default ticks give DateTime.MinValue.
    /// </summary>
    public DateTime GetLuckBeginTime(UILuckType _type)
    {

        string key = "UILuckeyBeginTime" + _type;
        string beginTime;

        // The time is saved as a tick count string; long.Parse throws if the stored text is not a
        // number.
        beginTime = PlayerUtils.GetString(key, DateTime.MinValue.Ticks.ToString());

        return new DateTime(long.Parse(beginTime));
    }

    public void SetLuckBeginTime(DateTime value, UILuckType _type)
    {

        string key = "UILuckeyBeginTime" + _type;

        PlayerUtils.Save(key, value.Ticks.ToString());

    }


    /// <summary>
    /// Opens one promotional or upgrade page chosen by PageType, using the current role for the
    /// role-specific pages; several cases skip the page when the offer is owned or does not apply.
    /// </summary>
    public void ShowSpecialPage(PageType page)
    {
        int roleId = GameDataManager.getCurrentRoleId();

        switch(page)
        {
            case PageType.EquipUpdate:
                {
                    int equipId = EquipmentManager.instance.GetEquipidByRole(roleId);
                    EquipmentUI.Show(equipId,0,EquipmentUI.EnterEquipType.normal);
                    break;
                }
            case PageType.RoleUpdate:
                {
                    UpgradeUI.Show(roleId, EnterUpgradeUIReason.Normal, 0, null);
                    break;
                }
            case PageType.weaponUpdate:
                {
                    int wpId = UIWeaponManager.instance.GetWeaponIdByRole(roleId);
                    WeaponUI.Show(wpId, PayPos.LackCoin, EnterWeaponFrom.Normal, 0);
                    break;
                }

            case PageType.FightGif:
                {
                    FightGiftUI.Show(EnterGifType.fight, -1, null);
                    break;
                }
            case PageType.ShownVipPage:
                {
                    UI_VIPShowPanel.Show();
                    break;
                }
            case PageType.BuyFam:
                {

                    // Integer range 0 to 2 yields 0 or 1: 1 shows the family gift, 0 shows the pet
                    // gift panel only while some pet is still missing.
                    int roll = UnityEngine.Random.Range(0, 2);

                    if (roll > 0)
                    {
                        FightGiftUI.Show(EnterGifType.family, -1, null);

                    }
                    else
                    {
                        if (!PetManager.SharedPetManager().IsAllPetGot())
                        {
                            // Shown 500 above the current top panel depth so it stays in front of
                            // whatever is open.
                            UIManager.instance.ShowPanel("PetGifPanel", UIManager.instance.GetTopPanelZ() + 500);
                        }
                    }


                    break;
                }
            // Skipped once every piece of equipment is owned or the equipment gift was already
            // bought.
            case PageType.EquipGift:
                {
                    if (EquipmentManager.instance.IsGetAllEquip() || EquipmentManager.instance.IsEquipGiftHasBuy())
                    {
                        break;
                    }
                    UIManager.instance.ShowPanel("EquipGiftPanel", UIManager.instance.GetTopPanelZ() + 600);
                    break;
                }
            case PageType.PushX:
                {
                    PushXPanel.Show();
                    break;
                }
            // Not shown on operator platforms or on the two listed channels, and elsewhere only
            // until IsGetNewPlayerGift becomes true.
            case PageType.LittleGift:
                {
                    if(JoymengManager.instance.joymengSDK.isOperators())
                    {
                        Debug.Log("运营商平台");
                    }
                    else
                    {
                        if (GameDataManager.getCurrentChannel() == GameChannel.AZ_CH||GameDataManager.getCurrentChannel() == GameChannel.Joyment_product)
                        {
                            break;
                        }
                        else
                        {
                            if (!instance.IsGetNewPlayerGift())
                            {
                                LittleGiftPanel.Show(0);
                            }
                        }                        
                    }

                    break;
                }
            // Uses the chest gift index currently held by EndlessManager to pick the config.
            case PageType.ChestGift:
                {
                    int rewardIndex = EndlessManager.instance.LevelChestGiftIndex;
                    LevelChestGiftConfig chestCfg = EndlessManager.instance.GetChestGiftCfg(rewardIndex);
                    UIChestGiftPanel.Show(chestCfg, PayPos.WatchChestGiftBuy, null, 1000);
                    break;
                }
            case PageType.GotoResurrect2:
                {
                    if (!EndlessManager.instance.IsGet2RMBGift)
                    {
                        UIGiftPackAPanel.Show(true, null, 1000);
                    }


                    break;
                }
            case PageType.DebirsNoMoney:
                {
                    if (ItemManager.instance.GetItem(105).Count <= 0)
                    {
                        UIGiftPackAPanel.Show(false, null, 1000);
                    }

                    break;
                }

        }
    }
    public bool openStoreOnGame = false;


    /// <summary>
    /// Gathers attack from the current weapon and critical, prop time and coin values from the
    /// current role's property config; -1 is passed as the second lookup argument for each
    /// property.
    /// </summary>
    public RolePropertyValues GetRolePropertyValue()
    {
        RolePropertyValues values = new RolePropertyValues();
        values.attackForce = UIWeaponManager.instance.GetCurrentDemage();

        RolePropertyConfig roleProperty = RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId());

        values.criticalRate = roleProperty.GetRoleProperty((int)RolePropertyType.Critical, -1).value;
        values.criticalDamage = roleProperty.GetRoleProperty((int)RolePropertyType.CriticalDamage, -1).value;
        values.propTimeAdd= roleProperty.GetRoleProperty((int)RolePropertyType.PropTimeAdd, -1).value;
        values.coidAdd= roleProperty.GetRoleProperty((int)RolePropertyType.CoinAdd, -1).value;
        Debug.Log("value is"+values.attackForce);

        return values;
    }

    [ContextMenu("写数据到登陆奖励配置文件")]
    public void WriteLoginReward()
    {
        UIActivityManager.Instance.WriteLoginRewardConifgToFile();
    }

    public void ShowBulletDamage(int damage, Vector3 position, bool isCrit,Transform parent = null)
    {
        ShowTextureLabel(damage, position, isCrit, parent);
    }

    /// <summary>
    /// Reuses the first hidden label in the matching pool; only when none is hidden does it
    /// instantiate a new label from the prefab and add it to that pool.
    /// </summary>
    void ShowTextureLabel(int damage, Vector3 position, bool isCrit,Transform parrent = null)
    {
        List<TextureLabel> tClabels;
        tClabels = isCrit ? critLabel : normalLabels;
        string content = "-" + damage;
        // Null entries, left when a label object is destroyed elsewhere, are skipped instead of
        // reused.
        foreach (TextureLabel t in tClabels)
        {
            if (t == null)
            {
                continue;
            }
            else if (t.isHiden)
            {
                t.gameObject.SetActive(true);
                t.transform.position = position;
                t.ShowContent(content);
                return;
            }
        }

        // With no hidden label and no prefab assigned, an error is logged and no label appears.
        GameObject temp;
        if (isCrit)
        {
            if (critTextureLabel == null)
            {
                Debug.LogError("critTextureLabel is null");
                return;
            }
            temp = Instantiate(critTextureLabel) as GameObject;
        }
        else
        {
            if (textureLabel == null)
            {
                Debug.LogError("textureLabel is null");
                return;
            }
            temp = Instantiate(textureLabel) as GameObject;
        }


        if (parrent != null)
        {
            temp.transform.parent = parrent;
        }
        temp.transform.position = position;

        // New labels are turned to face the main camera; reused labels keep their earlier rotation
        // and parent.
        temp.transform.LookAt(Camera.main.transform.position);

        TextureLabel newLabel = temp.GetComponent<TextureLabel>();

        // Added to the pool after setup, so the next call can reuse it once it hides itself.
        tClabels.Add(newLabel);

        newLabel.ShowContent(content);

    }

    /// <summary>
    /// Destroys all pooled labels and replaces both lists with new empty ones, so references to the
    /// old lists stop seeing changes.
    /// </summary>
    void DeleteAllLabel()
    {
        foreach (TextureLabel t in normalLabels)
        {
            if (t == null)
                continue;
            Destroy(t.gameObject);
        }

        foreach (TextureLabel t in critLabel)
        {
            if (t == null)
                continue;
            Destroy(t.gameObject);
        }

        normalLabels.Clear();
        normalLabels = new List<TextureLabel>();

        critLabel.Clear();

        critLabel = new List<TextureLabel>();
    }

    public void ShowCallNpcTutorial()
    {
        if (GameRunUI.instance != null)
        {
            Debug.Log("ShowCallNpcTutorial");
            GameRunUI.instance.ShowCallUltraGuid();
        }              
    }

    public void ShowMonsterPropSprite(int itemId, int spriteId,Vector3 worldPosition)
    {
    }

    public void CloseMonsterPropSprite(int spriteId)
    {
    }

    public void ShowMonsterRewardAni(int itemid,int count,Vector3 worldPosition)
    {
        Debug.Log("ShowMonsterRewardAni");
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ShowMonsterRewardAni(itemid,count, worldPosition);
        }       
    }
    string openPageInformation = null;


    /// <summary>
    /// Shows a server-configured page for pageId at most showCount times, each time with a
    /// showPercentage chance; pages with showCount -1 show the little gift every time.
    /// </summary>
    public void UIOpenPageId(int pageId)
    {
        // The server string is fetched once and cached; if the lookup returns null it is requested
        // again on the next call.
        if (openPageInformation == null)
        {
            openPageInformation = ServerData.GetStringParam("ATMOpenAdPageInfo", null);
        }

        if(openPageInformation == null)
        {
            Debug.Log("显示页面数据为空");
            return;
        }
        Debug.Log("openPageInfo"+ openPageInformation);

        // Parsed once and kept in memory, so showCount decrements last until the component is
        // destroyed and are not saved.
        if (pushPages==null)
        {
            pushPages = AnalysePageData(openPageInformation);
        }



        // Every page entry with a matching id is handled, so duplicate ids in the server list can
        // show more than one page.
        foreach(PushShowPage page in pushPages)
        {
            if(page.pageId == pageId)
            {

                if(page.showCount>0)
                {
                    // Random.Range(0, 100) returns 0 to 99, so showPercentage 30 succeeds on 30 of
                    // 100 values.
                    if(UnityEngine.Random.Range(0,100) <page.showPercentage )
                    {
                        // For page id 4, nothing is shown while the last level index is 1 or less,
                        // and the whole method returns.
                        if(pageId== 4)
                        {
                            if(ModelLevelManager.instance.lastLevelIndex() <=1)
                            {
                                return;
                            }
                        }

                        ShowSpecialPage((PageType)page.pageType);
                        page.showCount--;
                    }
                }

                // Checked after the first branch, so a page whose count drops to 0 never reaches
                // this branch; only a configured -1 does.
                if(page.showCount == -1)
                {
                    //无限点击
                    if(page.pageType == (int)PageType.LittleGift)
                    {
                        ShowSpecialPage((PageType)page.pageType);
                    }

                }

            }
        }
    }
    [ContextMenu("显示测试物品")]
    void ShowTestReward()
    {
        List<Item> testItems = new List<Item>();

        for(int i=0;i<5;i++)
        {
            testItems.Add( ItemManager.instance.CloneItem((int)ItemID.Role_1+i,1));
        }

        RewardItemsShowPanel.Show(testItems,EnterRewardShowFrom.normal);

    }

    string openDiscountInformation = null;

    /// <summary>
    /// Same cached parse and roll as UIOpenPageId, with its own cache; the charge page opens only
    /// for entries whose page type is ShowChargePage.
    /// </summary>
    public void OpenQhDiscountPage(int pageId)
    {
        if (openDiscountInformation == null)
        {
            openDiscountInformation = ServerData.GetStringParam("ATMOpenDiscountPageInfo", null);
        }

        if (openDiscountInformation == null)
        {
            Debug.Log("显示页面数据为空");
            return;
        }
        Debug.Log("openDiscountInformation" + openDiscountInformation);

        if (discountPages == null)
        {
            discountPages = AnalysePageData(openDiscountInformation);
        }



        foreach (PushShowPage page in discountPages)
        {
            if (page.pageId == pageId)
            {

                if (page.showCount > 0)
                {
                    if (UnityEngine.Random.RandomRange(0, 100) < page.showPercentage)
                    {
                        if (pageId == 4)
                        {
                            if (ModelLevelManager.instance.lastLevelIndex() <= 1)
                            {
                                return;
                            }
                        }

                        // A matching entry of any other type ends the whole method, so later
                        // entries are not checked.
                        if (page.pageType != (int)PageType.ShowChargePage)
                        {
                            return;
                        }

                        SDKManager.instance.sdkInstance.ShowChargePage();
                        page.showCount--;
                    }
                }
            }
        }
    }

    //used by OpenQhDiscountPage , use for local data 
    List<PushShowPage> discountPages;

    List<PushShowPage> pushPages;

    /// <summary>
    /// Splits the text on commas and builds one PushShowPage per part in order; an empty string
    /// still yields one entry built from an empty part.
    /// </summary>
    public List<PushShowPage> AnalysePageData(string openPageInformation)
    {
        string[] cutStrings = openPageInformation.Split(',');

        List<PushShowPage> infos = new List<PushShowPage>();

        for (int i = 0; i < cutStrings.Length; i++)
        {
            PushShowPage pushPage = new PushShowPage(cutStrings[i]);
            infos.Add(pushPage);
        }
        return infos;
    }


    public void BuyMonsterModelCoin()
    {
        if (GameRunUI.instance != null)
        {
            UIManager.instance.showAlertTip("金币不足！");
            MusicManager.instance.PlayMonsterLackCoin();
            GameRunUI.instance.BuyMonsterModelCoin();
        }
    }

    /// <summary>
    /// Records whether opening the store actually paused the game, so CloseStoreUI resumes only a
    /// pause it caused.
    /// </summary>
    bool isGamePause = false;
    /// <summary>
    /// Resumes and resets both flags only when OpenStoreUIOnGame paused the game; otherwise it does
    /// nothing.
    /// </summary>
    public void CloseStoreUI()
    {
        if (isGamePause)
        {
            ResumeGame();
            isGamePause = false;
            openStoreOnGame = false;
        }

    }

    /// <summary>
    /// The store is shown before the pause, and the flag is set only when PauseGame reports
    /// success.
    /// </summary>
    public void OpenStoreUIOnGame()
    {
        UIManager.instance.ShowPanel("StorePanel");
        openStoreOnGame = true;
        if (PauseGame())
        {
            isGamePause = true;
        }
    }

    public void ShowSuperBombGuidBtn()
    {
        if (GameRunUI.instance != null)
        {
            Debug.Log("ShowSuperBombGuidBtn");
            GameRunUI.instance.ShowSuperBombGuidBtn();
        }
    }

    public void AddCoinUseInDaLuanDou(int cost)
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.AddCoinUseInDaLuanDou(cost);
        }
    }

    public void ResetCoinUseInDaLuanDou()
    {
        if (GameRunUI.instance != null)
        {
            GameRunUI.instance.ResetCoinUseInDaLuanDou();
        }
    }

    /// <summary>
    /// Delays the push check by one second through Invoke, by method name.
    /// </summary>
    public void ShowPushXPanel()
    {
        Invoke("ShowXPanel",1f);
    }

    /// <summary>
    /// Offers the family gift page only at level id 2 or lower, only while item 106 is not owned,
    /// and not on the listed channels.
    /// </summary>
    void ShowXPanel()
    {
        if (ModelLevelManager.instance.CurLevelID > 2)
        {
            return;
        }

        if (ItemManager.instance.GetItem(106).Count > 0)
        {
            return;
        }

        GameChannel tempChannel = GameDataManager.getCurrentChannel();

        if(tempChannel == (GameChannel)5||tempChannel == (GameChannel)6||tempChannel == (GameChannel)7||tempChannel == (GameChannel)9||tempChannel == (GameChannel)10||tempChannel == GameChannel.Joyment_product)
        {
            return;
        }

        instance.UIOpenPageId((int)PageType.BuyFam);
    }
    /// <summary>
    /// Defers the little gift page by a tenth of a second.
    /// </summary>
    public void ShowPushPanel()
    {
 
        Invoke("showPushPanel",0.1f);
    }

    void showPushPanel()
    {
        instance.UIOpenPageId((int)PageType.LittleGift);
    }

    [ContextMenu("jiancharenwu")]
    void CheckAllRoleGet()
    {
        // The flag is saved before the scan, so the scan runs once per saved state even when it
        // stops early because a role is missing.
        if(PlayerUtils.GetInt("UICheckAllRoleGet",0) == 0)
        {
            PlayerUtils.Save("UICheckAllRoleGet",1);
                // Checks one fewer item than GetRoleCount reports: with 6 roles, Role_1 through
                // Role_1 + 4 are checked.
                for (int i = 0; i < RoleManager.instance.GetRoleCount() - 1; i++)
                {
                    if (ItemManager.instance.GetItem((int)ItemID.Role_1 + i).Count <= 0)
                    {
                        return;
                    }
                }

                ItemManager.instance.AddItem((int)ItemID.GameRoleAchievedID1, 1);
            
        }
        else
        {

        }
    }



    /// <summary>
    /// Same once-only pattern as CheckAllRoleGet, over equipment ids starting at ItemID.Equip_1 and
    /// bounded by the role count minus one.
    /// </summary>
    void CheckAllEquipGet()
    {
        if (PlayerUtils.GetInt("UICheckAllEquipGet", 0) == 0)
        {
            PlayerUtils.Save("UICheckAllEquipGet", 1);
            for (int i = 0; i < RoleManager.instance.GetRoleCount() - 1; i++)
            {
                if (ItemManager.instance.GetItem((int)ItemID.Equip_1 + i).Count <= 0)
                {
                    return;
                }
            }

            ItemManager.instance.AddItem((int)ItemID.GameEquipAchievedID1 , 1);

        }
        else
        {

        }
    }

    public void OnUseSkillEnd()
    {
        GameRunUI.instance.FinishSkill();
    }

    public bool EnterElectriyBuyUIFromGame
    {
        get
        {
            return EnterFromGame;
        }
        set
        {
            EnterFromGame = value;
        }
    }
    bool EnterFromGame = false;
    #region 裸眼技能UI
    public void ShowBossHurtInfo(BossHurtInfo hurtInfo)
    {
        UIEndlessGamePanel.instance.ShowBossHurtInfo(hurtInfo); 
    }

    public void SetEndlessBossHealth(float curHealth,float maxHealth)
    {
        UIEndlessGamePanel.instance.UpdateBossHealth(curHealth, maxHealth);
    }

    public void GenerateChest(Vector3 worldPos)
    {
        UIEndlessGamePanel.instance.GenerateChest(worldPos);
    }

    public void HideAllSkillBtn()
    {
        GameRunUI.instance.HideAllSkillBtn();
    }

    bool skillAvailable = true;
    public bool SkillAvailable
    {
        get { return skillAvailable; }
        set { skillAvailable = value; }
    }

    public bool IsShowPushChest
    {
        get
        {
            return false;
        }
    }
   
    /// <summary>
    /// Pauses the game and shows the chest gift panel, passing a callback that resumes the game
    /// when the panel finishes.
    /// </summary>
    public void GetPushChest()
    {
        Debug.Log("获得推送宝箱");

        PauseGame();

        int rewardIndex = EndlessManager.instance.LevelChestGiftIndex;
        LevelChestGiftConfig chestCfg = EndlessManager.instance.GetChestGiftCfg(rewardIndex);
        UIChestGiftPanel.Show(chestCfg, PayPos.WatchChestGiftBuy, delegate { ResumeGame(); }, 0);


    }

    /// <summary>
    /// Blocks a second speed-up gift while one is open; the panel's close callback clears it.
    /// </summary>
    private bool hasShowFlag = false;
    public void OnPlayerSpeedUp()
    {
        if(EndlessManager.instance.IsShowSpeedUpGift() && !hasShowFlag)
        {
            Debug.Log("踩到加速带");
            hasShowFlag = true;
            int rewardIndex = EndlessManager.instance.LevelChestGiftIndex;

            LevelChestGiftConfig chestCfg = EndlessManager.instance.GetChestGiftCfg(rewardIndex);
            // The callback resets the flag, so the next speed-up can show the gift again if
            // EndlessManager still allows it.
            UISpeedUpGiftPanel.Show(chestCfg,delegate {
                hasShowFlag = false;
            }, 0);
        }


    }

    public void RefreshEndlessUI(PickUpTypeExtend pType,int pNum)
    {
        UIEndlessGamePanel.instance.RefreshCollectPart(pType, pNum);
    }
    #endregion
}
