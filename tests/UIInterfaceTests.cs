using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

// Records what a panel is sent by name.
public class UIInterfaceProbe : MonoBehaviour
{
    public List<string> calls = new List<string>();
    void UseProp(PropType type) { calls.Add("UseProp " + type); }
    void SetData() { calls.Add("SetData"); }
}

// The program's own UI interface, noting what it asks of the level world.
public class UIInterfaceRecorder : TestUIInterface
{
    public List<string> calls = new List<string>();
    public override void createRoadAndRole(bool isReset = false) { calls.Add("createRoadAndRole " + isReset); }
    public override void Resurrection() { calls.Add("Resurrection"); }
}

public abstract class UIInterfaceTest : GameTest, IDisposable
{
    static readonly FieldInfo serverParams = typeof(ServerData).GetField("serverParams", BindingFlags.Static | BindingFlags.NonPublic);
    readonly object savedServer;
    protected LTUIInterface ui;
    protected UIInterfaceRecorder inf = new UIInterfaceRecorder();
    protected const int Diamond = (int)ItemID.JewelContain;

    protected UIInterfaceTest()
    {
        ServerData.GetIntParam("", 0);
        savedServer = serverParams.GetValue(null);
        Time.timeScale = 1;
        Application.loadedLevelName = "Menu";
        SDKManager.instance.sdkInstance.requests.Clear();
    }

    protected void StartGame()
    {
        MakeStartScene();
        Frames(2);
        ui = LTUIInterface.instance;
        ui.SetUIInterface(inf);
    }

    protected static ItemManager Items { get { return ItemManager.instance; } }
    protected static int Count(int itemId) { return Items.GetItem(itemId).Count; }
    protected static bool Shown(string name) { GameObject p = UIManager.instance.GetPanel(name); return p != null && p.activeSelf; }
    protected static void Shows(bool shown, params string[] names) { foreach (string n in names) Assert.True(Shown(n) == shown, n); }
    protected static void Server(string json) { serverParams.SetValue(null, JsonMapper.ToObject(json)); }

    protected static T Panel<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = UIManager.instance.transform;
        T panel = go.AddComponent<T>();
        Fill(panel, go.transform);
        return panel;
    }

    // The run panel of a level, a blank widget for each of its fields.
    protected GameRunUI RunPanel()
    {
        Make("Game", typeof(Camera), typeof(RoleWeaponManager), typeof(MonsterTypeManager));
        GameDataManager.setVal(G_DataType.ROLE, 100);
        GameDataManager.setVal(G_DataType.CurrentTaskIndex, -1);
        GameObject panel = new GameObject("GameRunPanel");
        panel.SetActive(false);
        panel.transform.parent = UIManager.instance.transform;
        GameRunUI hud = panel.AddComponent<GameRunUI>();
        Fill(hud, panel.transform);
        Fill(hud.mGuidUI, panel.transform);
        for (int i = 1; i <= 5; i++) new GameObject("heart" + i).AddComponent<UISprite>().transform.parent = hud.Hearts;
        hud.towerAlertObj.AddComponent<TweenPosition>();
        hud.towerAlertObj.AddComponent<TweenPosition>();
        hud.blankAnima.gameObject.AddComponent<UISprite>();
        hud.waterAnima.gameObject.AddComponent<UISprite>();
        UIManager.instance.ShowPanel("GameRunPanel");
        return hud;
    }

    static void Fill(object target, Transform root)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (f.GetValue(target) != null || t == typeof(Camera) || (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))) continue;
            Array widgets = Array.CreateInstance(t, 8);
            for (int i = 0; i < 8; i++)
            {
                GameObject go = new GameObject(f.Name);
                go.transform.parent = root;
                widgets.SetValue(t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t), i);
            }
            f.SetValue(target, f.FieldType.IsArray ? widgets : widgets.GetValue(0));
        }
    }

    void IDisposable.Dispose()
    {
        serverParams.SetValue(null, savedServer);
        PaymentSdk.SetPaidForTest(false);
        JoymentSDK.JoymengSDK.CX = false;
        GameDataManager.CurrentGaming = false;
        Time.timeScale = 1;
        Application.loadedLevelName = "";
        Dispose();
    }
}

public class UIInterfaceStartTests : UIInterfaceTest
{
    [Fact]
    public void FirstStartGrantsTheFirstItemsAndChecksAchievementsASecondLater()
    {
        GameDataManager.setVal(G_DataType.G_DATA_SCENEID, 7);
        ButtonText.OneKeyUpgradeRole = null;
        MakeStartScene();
        Frames(5);
        Assert.Equal(0, GameDataManager.getVali(G_DataType.G_DATA_SCENEID));
        Assert.Equal(10, Count(Diamond));
        for (int id = 1100; id <= 1105; id++)
            Assert.Equal(1, Items.GetItem(id).Level);
        Assert.Equal(1, Items.GetItem(100).Level);
        Assert.Equal("一键满级", ButtonText.OneKeyUpgradeRole);
        Assert.False(PlayerUtils.HasKey("UICheckAllRoleGet"));
        Frames(8);
        Assert.Equal(2, PlayerUtils.GetInt("UICheckAllRoleGet") + PlayerUtils.GetInt("UICheckAllEquipGet"));
        Assert.Equal(0, Count((int)ItemID.GameRoleAchievedID1));
    }

    [Fact]
    public void LaterStartKeepsItemsAndGrantsTheAchievementsOnce()
    {
        PlayerUtils.Save("enter_times", 1);
        for (int i = 0; i < 6; i++) { Items.AddItem(100 + i, 1); Items.AddItem(850 + i, 1); }
        Items.AddItem(1100, 3);
        MakeStartScene();
        Frames(15);
        Assert.Equal(2, PlayerUtils.GetInt("enter_times"));
        Assert.Equal(0, Count(Diamond));
        Assert.Equal(3, Count(1100));
        Assert.Equal(0, Count(1101));
        Assert.Equal(1, Count((int)ItemID.GameRoleAchievedID1));
        Assert.Equal(1, Count((int)ItemID.GameEquipAchievedID1));
        LTUIInterface.instance.SendMessage("CheckAllRoleGet");
        Assert.Equal(1, Count((int)ItemID.GameRoleAchievedID1));
    }

    [Fact]
    public void AllGotNeedsEveryPetRoleAndTheSelectedRoleAtTopLevel()
    {
        StartGame();
        for (int id = 31; id <= 34; id++) Items.AddItem(id, 1);
        for (int id = 100; id <= 106; id++) Items.AddItem(id, 1);
        ui.SelectRole(0);
        Assert.False(ui.IsAllGet());
        Items.UpgradeItemTo(100, 5);
        Assert.True(ui.IsAllGet());
        PetManager.SharedPetManager().m_OnBoatPetId = 32;
        Assert.False(ui.IsAllGet());
        PetManager.SharedPetManager().GetPetAttribute(32).m_EvoLevel = 5;
        Assert.True(ui.IsAllGet());
    }

    [Fact]
    public void ActivityLogosFillEmptySlotsAndRetryFailedOnes()
    {
        StartGame();
        string root = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www");
        string a = Path.Combine(root, "uiinterface_a.png"), c = Path.Combine(root, "uiinterface_c.png");
        Directory.CreateDirectory(root);
        File.WriteAllText(a, "png");
        File.Delete(c);
        UIActivityListPanel list = Panel<UIActivityListPanel>("ActivityList");
        Array.Resize(ref list.bannerTextures, 3);
        UIActivityManager.Instance.bannerPaths = new List<string> { "http://cdn/uiinterface_a.png", "", "http://cdn/uiinterface_c.png" };
        ui.InitPKLogo();
        Frames(5);
        Texture first = ui.pkActivityLogos[0];
        Assert.True(first != null && ui.pkActivityLogos[1] == null && ui.pkActivityLogos[2] == null);

        File.WriteAllText(c, "png");
        UIActivityManager.Instance.bannerPaths[0] = "http://cdn/missing.png";
        ui.InitPKLogo();
        Frames(5);
        Assert.Same(first, ui.pkActivityLogos[0]);
        Assert.Same(ui.pkActivityLogos[2], list.bannerTextures[2].mainTexture);
        Assert.NotNull(ui.pkActivityLogos[2]);
        File.Delete(a);
        File.Delete(c);
    }

    [Fact]
    public void TestHelpersAddItemsAndShowRewards()
    {
        StartGame();
        ui.itemid = ItemID.Magnet;
        ui.addCount = 3;
        ui.TestAddItem();
        Assert.Equal(3, Count((int)ItemID.Magnet));
        ui.SendMessage("ShowTestReward");
        Assert.True(Shown(RewardItemsShowPanel.Name));
        GameRunUI hud = RunPanel();
        ui.ShowTestPetPanl();
        Assert.True(ui.IsTestPet);
        Assert.True(hud.mGuidUI.pickUpGuides[hud.pickUpId].activeSelf);
    }
}

public class UIInterfaceRoundTests : UIInterfaceTest
{
    [Fact]
    public void RoundResultsCountCoinsScorePickupsAndCards()
    {
        StartGame();
        ui.AddPlayerSingleRoundCurrency(ItemID.Gold_1, 11);
        inf.setDoubleCoin(true);
        ui.AddPlayerSingleRoundCurrency(ItemID.Gold_1, 5);
        Assert.Equal(21, ui.GetPlayerSingleRoundCurrencyWithAdd());
        Items.UpgradeItemTo((int)ItemID.VIP, 2);
        PlayerUtils.Save("RolePropertyLevel100_4", 2);
        Assert.Equal(27, ui.GetPlayerSingleRoundCurrencyWithAdd());
        Assert.Equal(6, ui.GetPlayerSingleRoundCurrencyAdd());
        DynamicData.RunScore = 1001;
        Assert.Equal(1201, ui.GetPlayerRunScoreWithAdd());
        Items.UpgradeItemTo(100, 3);
        Assert.Equal(300, ui.GetPlayerRunScoreAdd());
        DynamicData.RunTime = 3725.9f;
        Assert.Equal("01:02:05", ui.GetPlayerRunTime());

        Assert.False(ui.IsShowElectricReward());
        var values = (Dictionary<string, int>)typeof(GameDataManager).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        string pickup = (int)G_DataType.G_DATA_PICKUPTYPE + "_";
        values[pickup + 7] = 2;
        values[pickup + 11] = 1;
        values[pickup + 0] = 4;
        Assert.Equal(new List<int> { 2, 0, 0, 0, 1 }, ui.GetAllElectricItemCount());
        Assert.True(ui.IsShowElectricReward() && Shown(RewardItemsShowPanel.Name));
        Assert.Equal(4, ui.GetPlayerDebris());
        Items.AddItem(1101, 2);
        Assert.Equal(8, ui.GetItemTotalCount());
        ItemDropMgr drop = Make("Drop", typeof(ItemDropMgr)).GetComponent<ItemDropMgr>();
        drop.CardMinDistance = 300;
        drop.CardMaxDistance = 301;
        Assert.Equal(300, ui.GetNextCardDistance());
    }

    [Fact]
    public void RolesAndEquipmentUnlockUpgradeAndSelect()
    {
        StartGame();
        Make("Game", typeof(RoleWeaponManager));
        UIInterfaceProbe exchange = Panel<UIInterfaceProbe>("ExchangePanel");
        ui.UnlockRole(2);
        Assert.Equal(new[] { 1, 1 }, new[] { Count(102), Items.GetItem(102).Level });
        Assert.Equal(new[] { "SetData" }, exchange.calls);
        ui.UpgradeRole(2);
        Assert.Equal(2, ui.GetRoleLevel(102));
        Assert.Empty(inf.calls);
        Application.loadedLevelName = "Game";
        ui.UpgradeMax(102);
        Assert.Equal(ui.GetRoleMaxLevel(), ui.GetRoleLevel(2));
        Assert.Equal(new[] { "createRoadAndRole True" }, inf.calls);
        Assert.Equal(1, ui.GetRoleLevel(3));

        ui.SelectRole(1);
        Assert.Equal(101, ui.GetSelectedRoleId());
        Assert.Equal("Role_101(Clone)", ui.GetMaxRoleModel().name);
        Assert.Equal("Boat_3(Clone)", ui.GetBoatModelByLevel(3).name);
        ui.SelectEquip(2);
        Assert.Equal(852, ui.GetSelectEquip());

        GameDataManager.setVal(G_DataType.ROLE, 100);
        PlayerUtils.Save("RolePropertyLevel100_1", 1);
        RoleWeaponManager.instance.AddImbueLevel(300, 2);
        RolePropertyValues props = ui.GetRolePropertyValue();
        Assert.Equal(new[] { 0.01f, 1.5f }, new[] { props.criticalRate, props.criticalDamage });
        Assert.Equal(RoleWeaponManager.instance.GetCurBuffDamage(300).ToString(), props.attackForce);
    }

    [Fact]
    public void PetSkillNamesAndCooldownsComeFromTheInterface()
    {
        StartGame();
        PetAttribute pet = PetManager.SharedPetManager().GetPetAttribute(32);
        Assert.Equal(Items.GetItem((int)ItemID.Shield).name, pet.GetSkillDescription());
        Assert.Equal(pet.GetSkillCD(2), PetManager.SharedPetManager().mPetInf.GetSkillCDTime(32, 2));
        Assert.Equal("", new PetInfImpl().GetSkillName(9));
    }

    [Fact]
    public void GameStatePausesResumesAndRestores()
    {
        StartGame();
        Assert.False(ui.PauseGame());
        GameDataManager.CurrentGaming = true;
        Assert.True(ui.PauseGame());
        Assert.Equal(0, Time.timeScale);
        Assert.False(ui.IsGameRunState() || ui.PauseGame());
        ui.ResumeGame();
        Assert.True(ui.IsGameRunState());
        Assert.Equal(1, Time.timeScale);

        LTUIInterface.OnPayEvent(true);
        Assert.False(ui.IsGameRunState());
        ui.ReverseGameState();
        Assert.True(ui.IsGameRunState());
        ui.PauseGame();
        ui.ReverseGameState();
        Assert.False(ui.IsGameRunState());
        ui.SaveGameStateAndPause();
        ui.ReverseGameState();
        Assert.False(ui.IsGameRunState());

        Assert.False(ui.IsRowing());
        Application.loadedLevelName = "Game";
        Assert.True(ui.IsRowing());
    }
}

public class UIInterfaceResurrectTests : UIInterfaceTest
{
    [Fact]
    public void ResurrectPanelsFollowTheModeAndGameEnd()
    {
        StartGame();
        ui.ShowResurrect();
        Assert.True(Shown("ResurrectPanel"));
        ui.PlayerCancelSurrection();
        ui.OnGameEnd(true, 10);
        Shows(false, "ResurrectPanel", UIActivityCompetitionResultPanel.Name);
        Assert.True(Shown("GameOverPanel"));
        ui.gameModel = GameModel.无尽模式;
        ui.ShowResurrect();
        Assert.True(Shown(UIEndlessResurrectPanel.Name));
        ui.PlayerResurrection();
        Assert.False(Shown(UIEndlessResurrectPanel.Name));
        GameDataManager.setVal(G_DataType.G_DATA_GAMETYPE, (int)GameModel.活动);
        ui.ShowResurrect();
        Assert.True(Shown(UIActivityCompetitionResurrectPanel.Name));
        ui.OnGameEnd(false, 10);
        Assert.True(Shown(UIActivityCompetitionResultPanel.Name));
        Assert.False(ui.ShowTipUI(true));
        Assert.Equal(new[] { "Resurrection" }, inf.calls);
    }

    [Fact]
    public void PayingForResurrectionSpendsOrBuysTheShortfall()
    {
        StartGame();
        Item cost = ui.CalcResurrecCost();
        Assert.Equal(Diamond, cost.itemId);
        Assert.Equal(10, cost.Count);
        Items.UseItem(Diamond, 10);
        UIManager.instance.ShowPanel("ResurrectPanel");
        var results = new List<bool>();
        ui.PayPlayerResurrection(PayPos.GotoResurrect, r => results.Add(r));
        Assert.Equal(1, ui.IsFirstResurrect);
        Assert.True(Shown("GameRunPanel") && !Shown("ResurrectPanel"));
        ui.PayPlayerResurrection(PayPos.GotoResurrect, r => results.Add(r));
        Assert.Equal(new[] { true, false }, results);

        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(1, ui.IsFirstResurrect);
        Items.AddItem(Diamond, 60);
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(2, ui.IsFirstResurrect);
        Assert.Equal(10, Count(Diamond));
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(3, ui.IsFirstResurrect);
        Assert.Equal(0, Count(Diamond));
        PaymentSdk.SetPaidForTest(true);
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(4, ui.IsFirstResurrect);
        Assert.Equal(40, Count(Diamond));
        PaymentSdk.SetPaidForTest(false);

        ui.gameModel = GameModel.LevelModel;
        ModelLevelManager.instance.CurLevelID = 1;
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(4, ui.IsFirstResurrect);
        Assert.True(Shown("ModelLevelGamePanel"));
        Assert.Equal(5, inf.calls.Count);
    }
}

public class UIInterfacePayTests : UIInterfaceTest
{
    [Fact]
    public void PropsAreBoughtWithDiamondsOrOfferedForSale()
    {
        StartGame();
        UIInterfaceProbe run = Panel<UIInterfaceProbe>("GameRunPanel");
        Items.AddItem(Diamond, 20);
        ui.PayBuyProp(PropType.Magnet, PayPos.GameRunUI);
        ui.PayBuyProp(PropType.Shield, PayPos.GameRunUI);
        Assert.Equal(4, Count((int)ItemID.Magnet));
        Assert.Equal(0, Count((int)ItemID.Shield));
        Assert.Equal(new[] { "UseProp Magnet" }, run.calls);
        Assert.True(Shown(BuyDiamondUI.Name));

        Items.AddItem(Diamond, 30);
        ui.PayBuyPropInStore(PropType.StartRideShark, PayPos.GameRunUI);
        ui.PayBuyPropInStore(PropType.Magnet, PayPos.GameRunUI);
        Assert.Equal(2, Count((int)ItemID.StartRide));
        Assert.Equal(8, Count((int)ItemID.Magnet));
        Assert.Equal(new[] { "获得2个鲨鱼冲刺", "获得4个吸铁石" }, UIManager.instance.alertTips);
        Assert.Equal(3, SDKManager.instance.sdkInstance.requests.FindAll(r => r.StartsWith("buy ")).Count);
    }

    [Fact]
    public void PayResultsActByRequestCode()
    {
        StartGame();
        UIInterfaceProbe run = Panel<UIInterfaceProbe>("GameRunPanel");
        GameDataManager.CurrentGaming = true;
        ui.SaveGameStateAndPause();
        ui.OnPayResult(1, 0, 0, false);
        Assert.False(ui.IsGameRunState());
        ui.OnPayResult(41, Payment.RESULT_OK, 0, true);
        Assert.True(ui.IsGameRunState());
        Assert.Equal(new[] { "UseProp Magnet" }, run.calls);

        Application.loadedLevelName = "Game";
        foreach (int code in new[] { 46, 50, 11, 30, 141, 141 })
            ui.OnPayResult(code, Payment.RESULT_OK, 0, true);
        Assert.True(inf.isDoubleCoin());
        Assert.Equal(5, Count((int)ItemID.Shield));
        Assert.Equal(2, Items.GetItem(100).Level);
        Assert.Equal(40, Count(Diamond));
        Assert.Equal(1, Count(33));

        StoreUI store = Panel<StoreUI>(StoreUI.Name);
        store.coinFlashAni = new GameObject("coins").AddComponent<CoinFlashAni>();
        store.coinFlashAni.gameObject.SetActive(false);
        ui.OnPayResult(101, Payment.RESULT_OK, 0, true);
        Assert.True(store.coinFlashAni.gameObject.activeSelf);
        Make("Lottery", typeof(LotteryUI));
        Func<int> prizes = () => DataController.lotteryItems.ConvertAll(p => Count(p.itemId)).Sum();
        int before = prizes();
        ui.OnPayResult(130, Payment.RESULT_OK, 0, true);
        Assert.NotEqual(before, prizes());
    }
}

public class UIInterfaceSceneTests : UIInterfaceTest
{
    [Fact]
    public void ScenesLoadWithTheirIdsPanelsAndProgress()
    {
        StartGame();
        UIManager.instance.ShowPanel("RolesPanel");
        ui.GotoGameScene();
        Assert.True(Shown(LoadGameSceneUI.Name) && !Shown("RolesPanel"));
        var scenes = new Dictionary<Action, GameModel> { { ui.GotoGameScene, GameModel.NormalType }, { ui.GotoDaluandouScene, GameModel.怪兽大乱斗 },
            { () => ui.GotoEndlessScene(), GameModel.BossEndless }, { ui.GotoTowerEndlessScene, GameModel.MazeEndLess } };
        int sceneId = -1;
        foreach (var scene in scenes)
        {
            scene.Key();
            Frames(2);
            Assert.Equal(sceneId--, GameDataManager.getVali(G_DataType.G_DATA_SCENEID));
            Assert.Equal((int)scene.Value, Application.loadedLevel);
            Assert.Equal(1f, ui.GetLevelLoadProgress());
        }
        UIManager.instance.ShowPanel("MainPanel");
        QualitySettings.SetQualityLevel(0);
        ui.GoToLevelModelScene();
        QualitySettings.SetQualityLevel(3);
        Frames(2);
        Assert.Equal((int)GameModel.LevelModel, Application.loadedLevel);
        Assert.False(Shown("MainPanel"));
        Assert.True(MusicManager.instance.uiMusic == null);

        GameDataManager.CurrentGaming = true;
        Time.timeScale = 0;
        bool loaded = false;
        ui.GotoMenuScene(() => loaded = true);
        Assert.False(GameDataManager.CurrentGaming);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0f, ui.GetLevelLoadProgress());
        Frames(2);
        Assert.Equal(1f, ui.GetLevelLoadProgress());
        Assert.True(loaded);
        Assert.Equal((int)GameModel.MainMenu, Application.loadedLevel);
        Shows(false, LoadGameSceneUI.Name, "MainPanel");
        Assert.Equal("MenuBGM", MusicManager.instance.bgm);
        ui.GotoMenuScene();
        Frames(2);
        Assert.True(Shown("MainPanel"));
    }
}

public class UIInterfaceHudTests : UIInterfaceTest
{
    [Fact]
    public void EnemyCrossHurtAndViewsReachTheRunPanel()
    {
        StartGame();
        GameRunUI hud = RunPanel();
        UI_ModelLevelGamePanel level = Panel<UI_ModelLevelGamePanel>("Level");
        ui.SetEnemyPosition(Vector3.zero, 80);
        ui.SetEnemyPosition(20);
        Assert.Equal("80米", hud.enenyDistance.text);
        Assert.Equal("20米", level.catchLabel.text);
        Assert.Equal(0.75f, level.catchSlider.value);
        ui.SetIsShowEnemy(true);
        ui.SetIsShowCross(true);
        Assert.True(hud.targetEnemy.activeSelf && hud.cross.activeSelf);
        ui.SetCrossPosition(new Vector3(Screen.width / 2f, 0, 0), true, false);
        Assert.Equal(new Vector3(0, -640, 0), hud.cross.transform.localPosition);
        Assert.True(hud.loadSprite.gameObject.activeSelf);
        ui.UpdateCross(false, false);
        Assert.True(hud.crossSprite.activeSelf);
        ui.PlayBossAttact();
        ui.UpdateBossBlood(25, 100);
        Assert.True(hud.transform.Find("hurtPrefan(Clone)") != null && level.bossBlood.value == 0.25f);
        ui.ShowBlankView(2);
        ui.ShowWaterView();
        Assert.Equal(new[] { -0.5f, 2f }, new[] { hud.blankAnima.startSpeed, hud.waterAnima.startSpeed });
        ui.ShowElectricCollectAni(8, 1);
        Assert.Equal("sqdl_yuanjian_2", hud.electricSprite.spriteName);
        hud.monsterPropPrefab.AddComponent<UISprite>();
        hud.monsterPropPrefab.AddComponent<MonsterRewardItem>();
        ui.ShowMonsterRewardAni(2, 60, Vector3.zero);
        Assert.Equal("item_2", hud.transform.Find("monsterPropPrefab(Clone)").GetComponent<UISprite>().spriteName);
        ui.OnPlayerHurt(0);
        Assert.Equal(new[] { "DropCoinLoud", "Hurt" }, MusicManager.instance.played);
        Assert.Equal("yx_xuetiaokongdi", hud.Hearts.Find("heart1").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void TowerTutorialsSkillsAndContestCoinsReachTheRunPanel()
    {
        StartGame();
        GameRunUI hud = RunPanel();
        ui.gameModel = GameModel.怪兽大乱斗;
        ui.ShowTowerAlert(2, 10, 3);
        Assert.Equal("第2波敌人即将来临", hud.towerAlertLabel.text);
        ui.ShowDriverButton();
        Assert.True(hud.DriverButton.activeSelf);
        ui.testTutorialType = UITutorialType.bomb;
        ui.ShowTowerTutorial();
        Assert.Equal(UITutorialType.bomb, hud.mGuidUI.tutorialType);
        ui.ShowBossGuidUI();
        Assert.Equal("射击能量结,对boss造成大量伤害!", hud.mGuidUI.tipLabel.text);
        Assert.Contains("BossGuid", MusicManager.instance.played);
        ui.CloseBossGuidUI();
        Assert.False(hud.mGuidUI.rlContent.activeSelf || hud.mGuidUI.blackBac.activeSelf);

        ui.gameModel = GameModel.LevelModel;
        UI_ModelLevelGamePanel level = Panel<UI_ModelLevelGamePanel>("Level");
        level.message = new ModelLevelGameMessage { levelType = LevelType.LevelType_XP };
        ui.ChangeTowerUIModel();
        Assert.True(hud.towerSkill.activeSelf && !level.normalModel.activeSelf);
        hud.towerSliderObj.SetActive(false);
        ui.ChangeTarget();
        Assert.True(level.towerModel.activeSelf);
        Frames(52);
        Assert.True(hud.towerSliderObj.activeSelf);
        ui.HideSkillBtn();
        ui.HideAllSkillBtn();
        Assert.False(hud.petModelPos.gameObject.activeSelf || hud.PropSkillBtn.activeSelf || hud.WeaponSkllBtn.activeSelf);

        ui.AddCoinUseInDaLuanDou(5);
        ui.AddCoinUseInDaLuanDou(7);
        Assert.Equal(12, hud.GetCoinUseInDaLuanDou());
        ui.ResetCoinUseInDaLuanDou();
        ui.BuyMonsterModelCoin();
        Assert.Contains("金币不足！", UIManager.instance.alertTips);
        Assert.True(Shown(NoticeUI.Name) && hud.GetCoinUseInDaLuanDou() == 0);
    }

    [Fact]
    public void BulletDamageLabelsAreCreatedReusedAndRemoved()
    {
        StartGame();
        Make("Camera", typeof(Camera));
        ui.textureLabel = Make("Damage", typeof(TextureLabel));
        ui.critTextureLabel = Make("Crit", typeof(TextureLabel));
        ui.ShowBulletDamage(12, Vector3.one, false);
        ui.ShowBulletDamage(5, Vector3.one, false);
        ui.ShowBulletDamage(30, Vector3.one, true);
        Assert.Equal(2, ui.normalLabels.Count);
        Assert.Equal("-30", ui.critLabel[0].content);
        TextureLabel first = ui.normalLabels[0];
        Frames(12);
        Assert.True(first.isHiden && !first.gameObject.activeSelf);
        ui.ShowBulletDamage(7, Vector3.zero, false);
        Assert.Equal(2, ui.normalLabels.Count);
        Assert.Equal("-7", first.content);
        Assert.True(first.gameObject.activeSelf);
        ui.GotoMenuScene();
        Frames(3);
        Assert.True(ui.normalLabels.Count + ui.critLabel.Count == 0 && first == null);
    }
}

public class UIInterfaceOfferTests : UIInterfaceTest
{
    [Fact]
    public void LuckyPriceOpensByServerTypesUntilACharge()
    {
        StartGame();
        Assert.False(ui.GetLuckIsOpen(UILuckType.Normal));
        Server("{\"UILuckyTyesId\": \"3,0\"}");
        Assert.True(ui.GetLuckIsOpen(UILuckType.Normal));
        JoymentSDK.JoymengSDK.CX = true;
        Assert.False(ui.GetLuckIsOpen(UILuckType.Normal));
        JoymentSDK.JoymengSDK.CX = false;
        PlayerUtils.Save("ChargeCount", 1);
        Assert.False(ui.GetLuckIsOpen(UILuckType.Normal));
        Server("{\"UILuckyTyesId\": \"3\"}");
        PlayerUtils.Save("ChargeCount", 0);
        Assert.False(ui.GetLuckIsOpen(UILuckType.Normal));

        ui.SetLastTimeOpen(true, UILuckType.Normal);
        Assert.True(ui.GetLastTimeOpen(UILuckType.Normal));
        Assert.Equal(DateTime.MinValue, ui.GetLuckBeginTime(UILuckType.Normal));
        DateTime begin = new DateTime(2020, 1, 2, 3, 4, 5);
        ui.SetLuckBeginTime(begin, UILuckType.Normal);
        Assert.Equal(begin, ui.GetLuckBeginTime(UILuckType.Normal));
    }

    [Fact]
    public void PagesOpenByTheServerPageData()
    {
        StartGame();
        ui.UIOpenPageId(9);
        Assert.False(Shown(LittleGiftPanel.Name));
        Server("{\"ATMOpenAdPageInfo\": \"9_9_-1_100,5_5_1_100,4_1_1_100,8_8_1_0,6_2_1_100\", \"ATMOpenDiscountPageInfo\": \"1_13_1_100,2_5_1_100\"}");
        ui.UIOpenPageId(9);
        Assert.True(Shown(LittleGiftPanel.Name));
        UIManager.instance.HidePanel(LittleGiftPanel.Name);
        ui.UIOpenPageId(5);
        Assert.True(Shown(UI_VIPShowPanel.Name));
        UIManager.instance.HidePanel(UI_VIPShowPanel.Name);
        ui.UIOpenPageId(5);
        ui.UIOpenPageId(4);
        ui.UIOpenPageId(8);
        Shows(false, UI_VIPShowPanel.Name, EquipmentUI.Name, PushXPanel.Name);
        ui.ShowPushXPanel();
        Frames(11);
        Assert.True(Shown(UpgradeUI.Name));
        ui.SetNewPlayerGift();
        ui.ShowPushPanel();
        Frames(2);
        Assert.False(Shown(LittleGiftPanel.Name));

        PushShowPage page = ui.AnalysePageData("3_2_5_50,1_1_1_1")[0];
        Assert.Equal(new[] { 3, 2, 5, 50 }, new[] { page.pageId, page.pageType, page.showCount, page.showPercentage });
        ui.OpenQhDiscountPage(1);
        ui.OpenQhDiscountPage(1);
        ui.OpenQhDiscountPage(2);
        Assert.Single(SDKManager.instance.sdkInstance.requests, "ShowChargePage");

        string logins = Path.Combine(Application.dataPath, "Resources", "LoginRewardConfig.json");
        List<string> days = JsonMapper.ToObject<List<string>>(File.ReadAllText(logins));
        File.WriteAllText(logins, "[]");
        ui.WriteLoginReward();
        Assert.Equal(days, JsonMapper.ToObject<List<string>>(File.ReadAllText(logins)));
    }

    [Fact]
    public void SpecialPagesOpenTheirPanels()
    {
        StartGame();
        foreach (PageType page in new[] { PageType.EquipUpdate, PageType.FightGif, PageType.PushX, PageType.ChestGift, PageType.GotoResurrect2, PageType.weaponUpdate, PageType.EquipGift })
            ui.ShowSpecialPage(page);
        Shows(true, EquipmentUI.Name, FightGiftUI.Name, PushXPanel.Name, UIChestGiftPanel.Name, UIGiftPackAPanel.Name, WeaponUI.Name, "EquipGiftPanel");
        UIManager.instance.HidePanel(UIGiftPackAPanel.Name);
        UIManager.instance.HidePanel("EquipGiftPanel");
        Items.AddItem((int)SpecialItemID.超值礼包_2元礼包, 1);
        Items.AddItem(105, 1);
        Items.AddItem(1501, 1);
        ui.ShowSpecialPage(PageType.GotoResurrect2);
        ui.ShowSpecialPage(PageType.DebirsNoMoney);
        ui.ShowSpecialPage(PageType.EquipGift);
        Shows(false, UIGiftPackAPanel.Name, "EquipGiftPanel");
    }

    [Fact]
    public void StoreAndEndlessGiftsPauseUntilTheyClose()
    {
        StartGame();
        GameDataManager.CurrentGaming = true;
        ui.OpenStoreUIOnGame();
        Assert.True(Shown(StoreUI.Name) && ui.openStoreOnGame);
        Assert.False(ui.IsGameRunState());
        ui.CloseStoreUI();
        Assert.True(ui.IsGameRunState() && !ui.openStoreOnGame);
        ui.PauseGame();
        ui.OpenStoreUIOnGame();
        ui.CloseStoreUI();
        Assert.False(ui.IsGameRunState());
        ui.ResumeGame();

        ui.GetPushChest();
        Assert.True(Shown(UIChestGiftPanel.Name));
        Assert.False(ui.IsGameRunState());
        UIChestGiftPanel.Hide();
        Assert.True(ui.IsGameRunState() && !ui.IsShowPushChest);
        ui.OnPlayerSpeedUp();
        Assert.True(Shown(UISpeedUpGiftPanel.Name));
        UIManager.instance.HidePanel(UISpeedUpGiftPanel.Name);
        ui.OnPlayerSpeedUp();
        Assert.False(Shown(UISpeedUpGiftPanel.Name));
        UISpeedUpGiftPanel.Hide();
        Items.AddItem((int)SpecialItemID.购买加速带倒计时礼包, 1);
        ui.OnPlayerSpeedUp();
        Assert.False(Shown(UISpeedUpGiftPanel.Name));
    }

    [Fact]
    public void EndlessPanelShowsBossHealthHurtChestsAndParts()
    {
        StartGame();
        Make("Camera", typeof(Camera));
        UIEndlessGamePanel panel = Panel<UIEndlessGamePanel>(UIEndlessGamePanel.Name);
        ui.SetEndlessBossHealth(30, 120);
        Assert.Equal(0.25f, panel.bossHealth.value);
        ui.ShowBossHurtInfo(new BossHurtInfo { hurt = 88, isCrit = true });
        Assert.Equal("-88", panel.hurtLabel.text);
        Assert.Equal(Color.red, panel.hurtLabel.color);
        int children = panel.transform.childCount;
        ui.GenerateChest(new Vector3(Screen.width / 2f, 0, 0));
        Assert.Equal(new Vector3(0, -640, 0), panel.transform.GetChild(children).localPosition);
        ui.RefreshEndlessUI((PickUpTypeExtend)9, 3);
        Assert.Equal("3", panel.collectLabels[2].text);
    }
}
