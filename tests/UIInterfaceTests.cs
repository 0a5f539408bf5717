using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

// Records what the panels are sent by name.
public class UIInterfaceProbe : MonoBehaviour
{
    public List<string> calls = new List<string>();
    void OnPlayerHurt(int health) { calls.Add("OnPlayerHurt " + health); }
    void UseProp(PropType type) { calls.Add("UseProp " + type); }
    void SetData() { calls.Add("SetData"); }
}

// The program's own UI interface, also noting what it was asked to do in the level world.
public class UIInterfaceRecorder : TestUIInterface
{
    public List<string> calls = new List<string>();
    public override void createRoadAndRole(bool isReset = false) { calls.Add("createRoadAndRole " + isReset); }
    public override void Resurrection() { calls.Add("Resurrection"); }
}

// The start scene with LTUIInterface, as the program starts it.
public abstract class UIInterfaceTest : GameTest, IDisposable
{
    static readonly FieldInfo serverParams = typeof(ServerData).GetField("serverParams", BindingFlags.Static | BindingFlags.NonPublic);
    readonly object savedServer;
    protected LTUIInterface ui;
    protected UIInterfaceRecorder inf = new UIInterfaceRecorder();

    protected UIInterfaceTest()
    {
        ServerData.GetIntParam("", 0);
        savedServer = serverParams.GetValue(null);
        Time.timeScale = 1;
        Application.loadedLevelName = "Menu";
        DynamicData.RunTime = DynamicData.RunScore = 0;
    }

    protected LTUIInterface StartGame()
    {
        MakeStartScene();
        Frames(2);
        ui = LTUIInterface.instance;
        ui.SetUIInterface(inf);
        return ui;
    }

    protected static ItemManager Items { get { return ItemManager.instance; } }
    protected static int Count(int itemId) { return Items.GetItem(itemId).Count; }
    protected static bool Shown(string name) { GameObject p = UIManager.instance.GetPanel(name); return p != null && p.activeSelf; }

    protected static GameObject Panel(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = UIManager.instance.transform;
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    protected static void Server(string json) { serverParams.SetValue(null, JsonMapper.ToObject(json)); }

    protected static void Pickup(int index, int value)
    {
        var values = (Dictionary<string, int>)typeof(GameDataManager).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        values[(int)G_DataType.G_DATA_PICKUPTYPE + "_" + index] = value;
    }

    // The run panel with a blank widget for each of its fields and hearts 1 to 5.
    protected static GameRunUI RunPanel()
    {
        GameObject panel = Panel("GameRunPanel");
        panel.SetActive(false);
        GameRunUI hud = panel.AddComponent<GameRunUI>();
        Fill(hud, panel.transform);
        Fill(hud.mGuidUI, panel.transform);
        for (int i = 1; i <= 5; i++) new GameObject("heart" + i).AddComponent<UISprite>().transform.parent = hud.Hearts;
        hud.towerAlertObj.AddComponent<TweenPosition>();
        hud.towerAlertObj.AddComponent<TweenPosition>();
        UIManager.instance.ShowPanel("GameRunPanel");
        return hud;
    }

    static void Fill(object target, Transform root)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(target) != null || t == typeof(Camera) || (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))) continue;
            GameObject go = new GameObject(f.Name);
            go.transform.parent = root;
            f.SetValue(target, t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t));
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
        Assert.Equal(10, Count((int)ItemID.JewelContain));
        Assert.Equal(1, Count(100));
        Assert.Equal(1, Items.GetItem(100).Level);
        for (int id = 1100; id <= 1105; id++)
            Assert.Equal(1, Items.GetItem(id).Level);
        Assert.Equal("一键满级", ButtonText.OneKeyUpgradeRole);
        Assert.False(PlayerUtils.HasKey("UICheckAllRoleGet"));
        Frames(6);
        Assert.Equal(1, PlayerUtils.GetInt("UICheckAllRoleGet"));
        Assert.Equal(1, PlayerUtils.GetInt("UICheckAllEquipGet"));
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
        Assert.Equal(0, Count((int)ItemID.JewelContain));
        Assert.Equal(3, Count(1100));
        Assert.Equal(0, Count(1101));
        Assert.Equal(1, Count((int)ItemID.GameRoleAchievedID1));
        Assert.Equal(1, Count((int)ItemID.GameEquipAchievedID1));
        LTUIInterface.instance.SendMessage("CheckAllRoleGet");
        Assert.Equal(1, Count((int)ItemID.GameRoleAchievedID1));
    }

    [Fact]
    public void ActivityLogosFillEmptySlotsAndRetryFailedOnes()
    {
        StartGame();
        string root = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www");
        Directory.CreateDirectory(root);
        string a = Path.Combine(root, "uiinterface_a.png"), c = Path.Combine(root, "uiinterface_c.png");
        File.WriteAllText(a, "png");
        File.Delete(c);
        UIActivityListPanel list = Panel("ActivityList", typeof(UIActivityListPanel)).GetComponent<UIActivityListPanel>();
        list.bannerTextures = new[] { new GameObject().AddComponent<UITexture>(), new GameObject().AddComponent<UITexture>(), new GameObject().AddComponent<UITexture>() };
        UIActivityManager.Instance.bannerPaths = new List<string> { "http://cdn/uiinterface_a.png", "", "http://cdn/uiinterface_c.png" };
        ui.InitPKLogo();
        Frames(5);
        Texture first = ui.pkActivityLogos[0];
        Assert.NotNull(first);
        Assert.Null(ui.pkActivityLogos[1]);
        Assert.Null(ui.pkActivityLogos[2]);
        Assert.Same(first, list.bannerTextures[0].mainTexture);

        File.WriteAllText(c, "png");
        UIActivityManager.Instance.bannerPaths[0] = "http://cdn/missing.png";
        ui.InitPKLogo();
        Frames(5);
        Assert.Same(first, ui.pkActivityLogos[0]);
        Assert.NotNull(ui.pkActivityLogos[2]);
        Assert.Same(ui.pkActivityLogos[2], list.bannerTextures[2].mainTexture);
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
        Assert.True(hud.mGuidUI.gameObject.activeSelf);
    }
}

public class UIInterfaceRoundTests : UIInterfaceTest
{
    [Fact]
    public void RoundResultsAddCoinsScoreAndBonuses()
    {
        StartGame();
        ui.AddPlayerSingleRoundCurrency(ItemID.Gold_1, 11);
        inf.setDoubleCoin(true);
        ui.AddPlayerSingleRoundCurrency(ItemID.Gold_1, 5);
        Assert.Equal(21, ui.GetPlayerSingleRoundCurrency());
        Assert.Equal(21, ui.GetPlayerSingleRoundCurrencyWithAdd());
        Items.UpgradeItemTo((int)ItemID.VIP, 2);
        PlayerUtils.Save("RolePropertyLevel100_4", 2);
        Assert.Equal(27, ui.GetPlayerSingleRoundCurrencyWithAdd());
        Assert.Equal(6, ui.GetPlayerSingleRoundCurrencyAdd());

        DynamicData.RunScore = 1001;
        Assert.Equal(1201, ui.GetPlayerRunScoreWithAdd());
        Items.UpgradeItemTo(100, 3);
        Assert.Equal(1301, ui.GetPlayerRunScoreWithAdd());
        Assert.Equal(300, ui.GetPlayerRunScoreAdd());
        Assert.Equal(1001, ui.GetPlayerRunScore());
        DynamicData.RunTime = 3725.9f;
        Assert.Equal("01:02:05", ui.GetPlayerRunTime());
    }

    [Fact]
    public void RoundResultsCountPickupsCardsAndTheNextCard()
    {
        StartGame();
        Assert.False(ui.IsShowElectricReward());
        Pickup(7, 2);
        Pickup(11, 1);
        Pickup(0, 4);
        Assert.Equal(new List<int> { 2, 0, 0, 0, 1 }, ui.GetAllElectricItemCount());
        Assert.True(ui.IsShowElectricReward());
        Assert.True(Shown(RewardItemsShowPanel.Name));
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
        UIInterfaceProbe exchange = Panel("ExchangePanel", typeof(UIInterfaceProbe)).GetComponent<UIInterfaceProbe>();
        ui.UnlockRole(2);
        Assert.Equal(1, Count(102));
        Assert.Equal(1, ui.GetRoleLevel(102));
        Assert.Equal(new[] { "SetData" }, exchange.calls);
        ui.UpgradeRole(2);
        Assert.Equal(2, ui.GetRoleLevel(2));
        Assert.Empty(inf.calls);
        Application.loadedLevelName = "Game";
        ui.UpgradeMax(102);
        Assert.Equal(ui.GetRoleMaxLevel(), ui.GetRoleLevel(2));
        Assert.Equal(new[] { "createRoadAndRole True" }, inf.calls);
        Assert.Equal(1, ui.GetRoleLevel(3));
        Assert.Equal(6, ui.GetRolesNum());
        Assert.Equal(5, ui.GetPlayerMaxHealth(102));

        ui.SelectRole(1);
        Assert.Equal(101, ui.GetSelectedRoleId());
        Assert.Equal("Role_101(Clone)", ui.GetMaxRoleModel().name);
        Assert.Equal("Boat_3(Clone)", ui.GetBoatModelByLevel(3).name);
        ui.SelectEquip(2);
        Assert.Equal(852, ui.GetSelectEquip());
        ui.SelectEquip(853);
        Assert.Equal(853, ui.GetSelectEquip());

        GameDataManager.setVal(G_DataType.ROLE, 100);
        PlayerUtils.Save("RolePropertyLevel100_1", 1);
        RolePropertyValues values = ui.GetRolePropertyValue();
        Assert.Equal(0.01f, values.criticalRate);
        Assert.Equal(1.5f, values.criticalDamage);
        Assert.Equal(UIWeaponManager.instance.GetCurrentDemage(), values.attackForce);
    }

    [Fact]
    public void GameStatePausesResumesAndRestores()
    {
        StartGame();
        Assert.False(ui.PauseGame());
        GameDataManager.CurrentGaming = true;
        Assert.True(ui.IsGameRunState());
        Assert.True(ui.PauseGame());
        Assert.Equal(0, Time.timeScale);
        Assert.False(ui.IsGameRunState());
        Assert.False(ui.PauseGame());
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
        ui.ResumeGame();
        ui.PauseGame();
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
        Assert.False(Shown("ResurrectPanel"));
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
        Assert.Equal((int)ItemID.JewelContain, cost.itemId);
        Assert.Equal(10, cost.Count);
        Items.UseItem((int)ItemID.JewelContain, 10);
        UIManager.instance.ShowPanel("ResurrectPanel");
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(1, ui.IsFirstResurrect);
        Assert.True(Shown("GameRunPanel"));
        Assert.False(Shown("ResurrectPanel"));

        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(1, ui.IsFirstResurrect);
        Items.AddItem((int)ItemID.JewelContain, 60);
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(2, ui.IsFirstResurrect);
        Assert.Equal(10, Count((int)ItemID.JewelContain));
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(3, ui.IsFirstResurrect);
        Assert.Equal(0, Count((int)ItemID.JewelContain));

        PaymentSdk.SetPaidForTest(true);
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(4, ui.IsFirstResurrect);
        Assert.Equal(40, Count((int)ItemID.JewelContain));
        PaymentSdk.SetPaidForTest(false);

        ui.gameModel = GameModel.LevelModel;
        ModelLevelManager.instance.CurLevelID = 1;
        ui.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(4, ui.IsFirstResurrect);
        Assert.True(Shown("ModelLevelGamePanel"));
        Assert.Equal(5, inf.calls.Count);
    }

    [Fact]
    public void PaidResurrectionReportsToItsCaller()
    {
        StartGame();
        var results = new List<bool>();
        ui.PayPlayerResurrection(PayPos.GotoResurrect, r => results.Add(r));
        Items.UseItem((int)ItemID.JewelContain, 10);
        ui.PayPlayerResurrection(PayPos.GotoResurrect, r => results.Add(r));
        Assert.Equal(new[] { true, false }, results);
        Assert.Equal(1, ui.IsFirstResurrect);
        Assert.Equal(0, Count((int)ItemID.Resurrect_1));
        Assert.Single(inf.calls);
    }
}

public class UIInterfacePayTests : UIInterfaceTest
{
    [Fact]
    public void PropsAreBoughtWithDiamondsOrOfferedForSale()
    {
        StartGame();
        UIInterfaceProbe run = Panel("GameRunPanel", typeof(UIInterfaceProbe)).GetComponent<UIInterfaceProbe>();
        Items.AddItem((int)ItemID.JewelContain, 30);
        ui.PayBuyProp(PropType.Magnet, PayPos.GameRunUI);
        Assert.Equal(4, Count((int)ItemID.Magnet));
        ui.PayBuyProp(PropType.Shield, PayPos.GameRunUI);
        Assert.Equal(2, Count((int)ItemID.Shield));
        Assert.Equal(new[] { "UseProp Magnet" }, run.calls);
        Assert.True(Shown(BuyDiamondUI.Name));
        Assert.Equal(10, Count((int)ItemID.JewelContain));

        Items.AddItem((int)ItemID.JewelContain, 30);
        ui.PayBuyPropInStore(PropType.StartRideShark, PayPos.GameRunUI);
        ui.PayBuyPropInStore(PropType.Magnet, PayPos.GameRunUI);
        Assert.Equal(2, Count((int)ItemID.StartRide));
        Assert.Equal(8, Count((int)ItemID.Magnet));
        Assert.Equal(new[] { "获得4个鲨鱼冲刺", "获得4个吸铁石" }, UIManager.instance.alertTips);
        Assert.Equal(2, SDKManager.instance.sdkInstance.requests.FindAll(r => r.StartsWith("buy ")).Count);
    }

    [Fact]
    public void PayResultsActByRequestCode()
    {
        StartGame();
        UIInterfaceProbe run = Panel("GameRunPanel", typeof(UIInterfaceProbe)).GetComponent<UIInterfaceProbe>();
        GameDataManager.CurrentGaming = true;
        ui.SaveGameStateAndPause();
        ui.OnPayResult(1, 0, 0, false);
        Assert.False(ui.IsGameRunState());
        ui.OnPayResult(41, Payment.RESULT_OK, 0, true);
        Assert.True(ui.IsGameRunState());
        Assert.Equal(new[] { "UseProp Magnet" }, run.calls);

        Application.loadedLevelName = "Game";
        ui.OnPayResult(46, Payment.RESULT_OK, 0, true);
        Assert.True(inf.isDoubleCoin());
        ui.OnPayResult(50, Payment.RESULT_OK, 0, true);
        Assert.Equal(5, Count((int)ItemID.Shield));
        ui.OnPayResult(11, Payment.RESULT_OK, 0, true);
        Assert.Equal(2, Items.GetItem(100).Level);
        ui.OnPayResult(30, Payment.RESULT_OK, 0, true);
        Assert.Equal(30, Count((int)ItemID.JewelContain));
        ui.OnPayResult(141, Payment.RESULT_OK, 0, true);
        ui.OnPayResult(141, Payment.RESULT_OK, 0, true);
        Assert.Equal(1, Count(33));

        StoreUI store = Panel(StoreUI.Name, typeof(StoreUI)).GetComponent<StoreUI>();
        store.coinFlashAni = new GameObject("coins").AddComponent<CoinFlashAni>();
        store.coinFlashAni.gameObject.SetActive(false);
        ui.OnPayResult(101, Payment.RESULT_OK, 0, true);
        Assert.True(store.coinFlashAni.gameObject.activeSelf);
        Make("Lottery", typeof(LotteryUI));
        int before = Count(2) + Count(1) + Count(5) + Count(6) + Count(7);
        ui.OnPayResult(130, Payment.RESULT_OK, 0, true);
        Assert.NotEqual(before, Count(2) + Count(1) + Count(5) + Count(6) + Count(7));
    }
}
