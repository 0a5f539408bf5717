/*
 * Exercises LTUIInterface against a live start scene. Each test class derives from
 * UIInterfaceTest, calls StartGame to build the scene and begin, then drives lt directly and reads
 * results back from items, PlayerUtils keys, panel visibility and the log. Server parameters are
 * injected by replacing ServerData's private serverParams through reflection. Panels that a call
 * needs are built on demand with Panel<T> or RunPanel. Close restores the server parameters, the
 * SDK flag and the level name, because all three are static and would otherwise carry into the
 * next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

// LTUIInterface with the interface it makes itself (TestUIInterface logs what it asks of the level
// world); the run panel, where a test needs one, is built as HudTest builds it.
public abstract class UIInterfaceTest : HudTest
{
    /// <summary>
    /// This is a private static field. Reading it saves the current server parameters, and writing
    /// it lets a test substitute parsed JSON.
    /// </summary>
    static readonly FieldInfo serverParams = typeof(ServerData).GetField("serverParams", BindingFlags.Static | BindingFlags.NonPublic);
    readonly object savedServer;
    protected const int Diamond = (int)ItemID.JewelContain;

    protected UIInterfaceTest() : base(false)
    {
        // The lookup runs before the capture, so whatever ServerData sets up on first use is part
        // of the value that Close puts back.
        ServerData.GetIntParam("", 0);
        savedServer = serverParams.GetValue(null);
        // Tests start as if the menu level were loaded; GameStatePausesResumesAndRestores shows
        // that IsRowing turns true only once the name is Game.
        Application.loadedLevelName = "Menu";
    }

    protected void StartGame()
    {
        MakeStartScene();
        // Two frames let the start scene's startup run before Begin.
        Frames(2);
        Begin();
    }

    /// <summary>
    /// Builds the game-run panel the way HudTest does and returns the ui it opened, for tests that
    /// need pick-up guides or run HUD widgets.
    /// </summary>
    protected GameRunUI RunPanel()
    {
        MakeGame();
        Open();
        return ui;
    }

    protected static ItemManager Items { get { return ItemManager.instance; } }
    /// <summary>
    /// The panel name is passed as the assertion message, so a failure reports which panel was
    /// wrong.
    /// </summary>
    protected static void Shows(bool shown, params string[] names) { foreach (string n in names) Assert.True(Shown(n) == shown, n); }
    /// <summary>
    /// Replaces the server parameters as a whole, so any key missing from json is absent until
    /// Close restores the saved value.
    /// </summary>
    protected static void Server(string json) { serverParams.SetValue(null, JsonMapper.ToObject(json)); }

    protected static T Panel<T>(string name, bool show = true) where T : Component
    {
        GameObject go = new GameObject(name);
        // Building the object inactive keeps T's Awake and OnEnable from running until Fill has
        // wired its children; show then decides whether the panel becomes active at all.
        go.SetActive(false);
        go.transform.parent = UIManager.instance.transform;
        T panel = go.AddComponent<T>();
        Fill(panel, go.transform);
        go.SetActive(show);
        return panel;
    }

    protected override void Close()
    {
        serverParams.SetValue(null, savedServer);
        // LuckyPriceOpensByServerTypesUntilACharge sets this flag to true; clearing it here covers
        // a test that stops partway through.
        JoymentSDK.JoymengSDK.CX = false;
        Application.loadedLevelName = "";
    }
}

public class UIInterfaceStartTests : UIInterfaceTest
{
    [Fact]
    public void FirstStartGrantsTheFirstItemsAndChecksAchievementsASecondLater()
    {
        // A non-zero scene id is stored first, so the assertion below shows that the first start
        // resets it to 0.
        GameDataManager.setVal(G_DataType.G_DATA_SCENEID, 7);
        // The text is cleared so the assertion below proves the start scene set it itself.
        ButtonText.OneKeyUpgradeRole = null;
        MakeStartScene();
        Frames(5);
        Assert.Equal(0, GameDataManager.getVali(G_DataType.G_DATA_SCENEID));
        Assert.Equal(10, Count(Diamond));
        for (int id = 1100; id <= 1105; id++)
            Assert.Equal(1, Items.GetItem(id).Level);
        Assert.Equal(1, Items.GetItem(100).Level);
        Assert.Equal("一键满级", ButtonText.OneKeyUpgradeRole);
        // After five frames the achievement checks have not stored their keys yet; eight frames
        // later both the role check and the equipment check have, and their values sum to 2.
        Assert.False(PlayerUtils.HasKey("UICheckAllRoleGet"));
        Frames(8);
        Assert.Equal(2, PlayerUtils.GetInt("UICheckAllRoleGet") + PlayerUtils.GetInt("UICheckAllEquipGet"));
        Assert.Equal(0, Count((int)ItemID.GameRoleAchievedID1));
    }

    [Fact]
    public void LaterStartKeepsItemsAndGrantsTheAchievementsOnce()
    {
        // An enter_times of 1 marks this as a later start, so the first-run grants are skipped and
        // the count rises to 2.
        PlayerUtils.Save("enter_times", 1);
        // Six roles (100–105) and six equipment items (850–855) are owned before the start, so the
        // checks find full sets and grant one achievement of each kind.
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
        // Running the role check again through SendMessage must not grant a second achievement.
        LTUIInterface.instance.SendMessage("CheckAllRoleGet");
        Assert.Equal(1, Count((int)ItemID.GameRoleAchievedID1));
    }

    [Fact]
    public void AllGotNeedsEveryPetRoleAndTheSelectedRoleAtTopLevel()
    {
        StartGame();
        // Items 31–34 and roles 100–106 form the owned sets; SelectRole(0) picks role 100, as
        // SelectRole(1) picks 101 in a later test, and it is not at top level until upgraded to 5.
        for (int id = 31; id <= 34; id++) Items.AddItem(id, 1);
        for (int id = 100; id <= 106; id++) Items.AddItem(id, 1);
        lt.SelectRole(0);
        Assert.False(lt.IsAllGet());
        Items.UpgradeItemTo(100, 5);
        Assert.True(lt.IsAllGet());
        // Putting pet 32 on the boat makes its evolution level part of the check, which fails
        // until that level also reaches 5.
        PetManager.SharedPetManager().m_OnBoatPetId = 32;
        Assert.False(lt.IsAllGet());
        PetManager.SharedPetManager().GetPetAttribute(32).m_EvoLevel = 5;
        Assert.True(lt.IsAllGet());
    }

    [Fact]
    public void ActivityLogosFillEmptySlotsAndRetryFailedOnes()
    {
        StartGame();
        // The test expects each banner URL's file name to be served from this root, and it creates
        // and deletes those files itself.
        string root = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www");
        string a = Path.Combine(root, "uiinterface_a.png"), c = Path.Combine(root, "uiinterface_c.png");
        Directory.CreateDirectory(root);
        File.WriteAllText(a, "png");
        // c is deleted so that its load fails and slot 2 stays empty; slot 1 has an empty path and
        // is never filled.
        File.Delete(c);
        UIActivityListPanel list = Panel<UIActivityListPanel>("ActivityList");
        // The banner texture array is resized to three slots, one for each path.
        Array.Resize(ref list.bannerTextures, 3);
        UIActivityManager.Instance.bannerPaths = new List<string> { "http://cdn/uiinterface_a.png", "", "http://cdn/uiinterface_c.png" };
        lt.InitPKLogo();
        Frames(5);
        Texture first = lt.pkActivityLogos[0];
        Assert.True(first != null && lt.pkActivityLogos[1] == null && lt.pkActivityLogos[2] == null);

        File.WriteAllText(c, "png");
        // Slot 0 now points at a missing file, yet it keeps its texture because only empty slots
        // are loaded again; slot 2 now succeeds and is also copied into the list panel's banner.
        UIActivityManager.Instance.bannerPaths[0] = "http://cdn/missing.png";
        lt.InitPKLogo();
        Frames(5);
        Assert.Same(first, lt.pkActivityLogos[0]);
        Assert.Same(lt.pkActivityLogos[2], list.bannerTextures[2].mainTexture);
        Assert.NotNull(lt.pkActivityLogos[2]);
        File.Delete(a);
        File.Delete(c);
    }

    [Fact]
    public void TestHelpersAddItemsAndShowRewards()
    {
        StartGame();
        // TestAddItem adds addCount of itemid, which here means three magnets.
        lt.itemid = ItemID.Magnet;
        lt.addCount = 3;
        lt.TestAddItem();
        Assert.Equal(3, Count((int)ItemID.Magnet));
        lt.SendMessage("ShowTestReward");
        Assert.True(Shown(RewardItemsShowPanel.Name));
        // The run panel must exist before ShowTestPetPanl, which activates the pick-up guide at
        // ui.pickUpId.
        GameRunUI ui = RunPanel();
        lt.ShowTestPetPanl();
        Assert.True(lt.IsTestPet);
        Assert.True(ui.mGuidUI.pickUpGuides[ui.pickUpId].activeSelf);
    }
}

public class UIInterfaceRoundTests : UIInterfaceTest
{
    [Fact]
    public void RoundResultsCountCoinsScorePickupsAndCards()
    {
        StartGame();
        // The first 11 coins count once; once double coin is on, the next 5 count twice, so the
        // total is 11 + 5 × 2 = 21.
        lt.AddPlayerSingleRoundCurrency(ItemID.Gold_1, 11);
        lt.mInf.setDoubleCoin(true);
        lt.AddPlayerSingleRoundCurrency(ItemID.Gold_1, 5);
        Assert.Equal(21, lt.GetPlayerSingleRoundCurrencyWithAdd());
        // VIP level 2 and role property level 2 raise the total to 27, a bonus of 6 over the 21
        // collected.
        Items.UpgradeItemTo((int)ItemID.VIP, 2);
        PlayerUtils.Save("RolePropertyLevel100_4", 2);
        Assert.Equal(27, lt.GetPlayerSingleRoundCurrencyWithAdd());
        Assert.Equal(6, lt.GetPlayerSingleRoundCurrencyAdd());
        // A score of 1001 shows as 1201 with the bonus; after item 100 is raised to level 3 the
        // bonus is 300.
        DynamicData.RunScore = 1001;
        Assert.Equal(1201, lt.GetPlayerRunScoreWithAdd());
        Items.UpgradeItemTo(100, 3);
        Assert.Equal(300, lt.GetPlayerRunScoreAdd());
        DynamicData.RunTime = 3725.9f;
        // 3725.9 s is 1 h, 2 min and 5.9 s; the fraction is dropped, giving 01:02:05.
        Assert.Equal("01:02:05", lt.GetPlayerRunTime());

        Assert.False(lt.IsShowElectricReward());
        // GameDataManager's private values map is filled directly, using keys of the form '<pickup
        // type>_<n>'.
        var values = (Dictionary<string, int>)typeof(GameDataManager).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        string pickup = (int)G_DataType.G_DATA_PICKUPTYPE + "_";
        values[pickup + 7] = 2;
        values[pickup + 11] = 1;
        values[pickup + 0] = 4;
        // Keys 7 to 11 map to list entries 0 to 4, so 7 gives 2, 11 gives 1 and the rest give 0;
        // key 0 is outside this list and is read back as debris below.
        Assert.Equal(new List<int> { 2, 0, 0, 0, 1 }, lt.GetAllElectricItemCount());
        Assert.True(lt.IsShowElectricReward() && Shown(RewardItemsShowPanel.Name));
        Assert.Equal(4, lt.GetPlayerDebris());
        Items.AddItem(1101, 2);
        Assert.Equal(8, lt.GetItemTotalCount());
        ItemDropMgr drop = Make("Drop", typeof(ItemDropMgr)).GetComponent<ItemDropMgr>();
        // With the range set to 300–301, the expected next card distance is 300, the minimum.
        drop.CardMinDistance = 300;
        drop.CardMaxDistance = 301;
        Assert.Equal(300, lt.GetNextCardDistance());
    }

    [Fact]
    public void RolesAndEquipmentUnlockUpgradeAndSelect()
    {
        StartGame();
        Make("Game", typeof(RoleWeaponManager));
        // The panel is built hidden so its children can be added before it is shown and first
        // refreshes.
        ExchangePanelUI exchange = Panel<ExchangePanelUI>("ExchangePanel", false);
        foreach (GameObject item in exchange.items)
            foreach (string path in new[] { "Text/numLabel", "ProgressBar/foreground", "Label", "icon", "Sprite" })
            {
                Transform t = item.transform;
                // Each path becomes a chain of child objects; for example, Text/numLabel makes
                // Text under the item and numLabel under Text.
                foreach (string name in path.Split('/')) { GameObject c = new GameObject(name); c.transform.parent = t; t = c.transform; }
                // Leaves whose names end in 'abel' (numLabel, Label) get a UILabel, and the rest
                // get a UISprite.
                if (path.EndsWith("abel")) t.gameObject.AddComponent<UILabel>(); else t.gameObject.AddComponent<UISprite>();
            }
        UIManager.instance.ShowPanel("ExchangePanel");
        UILabel fragments = exchange.items[0].transform.Find("Text/numLabel").GetComponent<UILabel>();
        Items.AddItem(51, 4);
        // Adding 4 of item 51 does not update the label by itself; it reads 4/10 only after
        // UnlockRole refreshes the panel.
        Assert.Equal("0/10", fragments.text);
        lt.UnlockRole(2);
        Assert.Equal(new[] { 1, 1 }, new[] { Count(102), Items.GetItem(102).Level });
        Assert.Equal("4/10", fragments.text);
        lt.UpgradeRole(2);
        Assert.Equal(2, lt.GetRoleLevel(102));
        // createRoadAndRole is not logged outside the Game level; after the switch, UpgradeMax
        // logs it exactly once.
        Assert.DoesNotContain("createRoadAndRole", Log);
        Application.loadedLevelName = "Game";
        lt.UpgradeMax(102);
        // GetRoleLevel gets index 2 here and id 102 above, and both read the same role, which is
        // now at the maximum; role 3 stays at 1.
        Assert.Equal(lt.GetRoleMaxLevel(), lt.GetRoleLevel(2));
        Assert.Equal(1, Logged("createRoadAndRole True"));
        Assert.Equal(1, lt.GetRoleLevel(3));

        lt.SelectRole(1);
        Assert.Equal(101, lt.GetSelectedRoleId());
        Assert.Equal("Role_101(Clone)", lt.GetMaxRoleModel().name);
        Assert.Equal("Boat_3(Clone)", lt.GetBoatModelByLevel(3).name);
        lt.SelectEquip(2);
        // Equipment index 2 maps to id 852, just as role index 1 maps to 101.
        Assert.Equal(852, lt.GetSelectEquip());

        GameDataManager.setVal(G_DataType.ROLE, 100);
        PlayerUtils.Save("RolePropertyLevel100_1", 1);
        // Role 100 at property level 1 with imbue 300 raised by 2 must give a crit rate of 0.01,
        // crit damage of 1.5 and an attack force equal to the weapon's current buff damage.
        RoleWeaponManager.instance.AddImbueLevel(300, 2);
        RolePropertyValues props = lt.GetRolePropertyValue();
        Assert.Equal(new[] { 0.01f, 1.5f }, new[] { props.criticalRate, props.criticalDamage });
        Assert.Equal(RoleWeaponManager.instance.GetCurBuffDamage(300).ToString(), props.attackForce);
    }

    [Fact]
    public void PetSkillNamesAndCooldownsComeFromTheInterface()
    {
        StartGame();
        PetAttribute pet = PetManager.SharedPetManager().GetPetAttribute(32);
        Assert.Equal(Items.GetItem((int)ItemID.Shield).name, pet.GetSkillDescription());
        // The pet's own cooldown and the one read through the manager's interface must agree.
        Assert.Equal(pet.GetSkillCD(2), PetManager.SharedPetManager().mPetInf.GetSkillCDTime(32, 2));
        Assert.Equal("", new PetInfImpl().GetSkillName(9));
    }

    [Fact]
    public void GameStatePausesResumesAndRestores()
    {
        StartGame();
        // PauseGame refuses while no game is running and returns true only on the call that stops
        // time; a second call while paused returns false.
        Assert.False(lt.PauseGame());
        GameDataManager.CurrentGaming = true;
        Assert.True(lt.PauseGame());
        Assert.Equal(0, Time.timeScale);
        Assert.False(lt.IsGameRunState() || lt.PauseGame());
        lt.ResumeGame();
        Assert.True(lt.IsGameRunState());
        Assert.Equal(1, Time.timeScale);

        // A pay event stops the run, and ReverseGameState then brings back the running state held
        // before it.
        LTUIInterface.OnPayEvent(true);
        Assert.False(lt.IsGameRunState());
        lt.ReverseGameState();
        Assert.True(lt.IsGameRunState());
        lt.PauseGame();
        // After an explicit PauseGame, and again after SaveGameStateAndPause, reversing leaves the
        // game paused.
        lt.ReverseGameState();
        Assert.False(lt.IsGameRunState());
        lt.SaveGameStateAndPause();
        lt.ReverseGameState();
        Assert.False(lt.IsGameRunState());

        Assert.False(lt.IsRowing());
        Application.loadedLevelName = "Game";
        Assert.True(lt.IsRowing());
    }
}

public class UIInterfaceResurrectTests : UIInterfaceTest
{
    [Fact]
    public void ResurrectPanelsFollowTheModeAndGameEnd()
    {
        StartGame();
        // In the default mode the plain ResurrectPanel opens; cancelling and then ending the run
        // shows GameOverPanel.
        lt.ShowResurrect();
        Assert.True(Shown("ResurrectPanel"));
        lt.PlayerCancelSurrection();
        lt.OnGameEnd(true, 10);
        Shows(false, "ResurrectPanel", UIActivityCompetitionResultPanel.Name);
        Assert.True(Shown("GameOverPanel"));
        // Endless mode uses its own resurrect panel, which PlayerResurrection closes.
        lt.gameModel = GameModel.无尽模式;
        lt.ShowResurrect();
        Assert.True(Shown(UIEndlessResurrectPanel.Name));
        lt.PlayerResurrection();
        Assert.False(Shown(UIEndlessResurrectPanel.Name));
        // Setting the activity game type switches both the resurrect panel and the result panel to
        // the activity ones, even though gameModel is still endless.
        GameDataManager.setVal(G_DataType.G_DATA_GAMETYPE, (int)GameModel.活动);
        lt.ShowResurrect();
        Assert.True(Shown(UIActivityCompetitionResurrectPanel.Name));
        lt.OnGameEnd(false, 10);
        Assert.True(Shown(UIActivityCompetitionResultPanel.Name));
        Assert.False(lt.ShowTipUI(true));
        // Only the PlayerResurrection call above has logged a resurrection.
        Assert.Equal(1, Logged("Resurrection"));
    }

    [Fact]
    public void PayingForResurrectionSpendsOrBuysTheShortfall()
    {
        StartGame();
        // The cost is 10 diamonds, and spending the 10 granted at start leaves none.
        Item cost = lt.CalcResurrecCost();
        Assert.Equal(Diamond, cost.itemId);
        Assert.Equal(10, cost.Count);
        Items.UseItem(Diamond, 10);
        UIManager.instance.ShowPanel("ResurrectPanel");
        var results = new List<bool>();
        // The first paid resurrection succeeds even with no diamonds, counts as resurrection 1 and
        // returns to GameRunPanel; the second call reports false.
        lt.PayPlayerResurrection(PayPos.GotoResurrect, r => results.Add(r));
        Assert.Equal(1, lt.IsFirstResurrect);
        Assert.True(Shown("GameRunPanel") && !Shown("ResurrectPanel"));
        lt.PayPlayerResurrection(PayPos.GotoResurrect, r => results.Add(r));
        Assert.Equal(new[] { true, false }, results);

        // With no diamonds and no payment, PayResurrect changes nothing.
        lt.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(1, lt.IsFirstResurrect);
        // With 60 diamonds, two more resurrections are paid for, leaving 10 diamonds and then 0.
        Items.AddItem(Diamond, 60);
        lt.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(2, lt.IsFirstResurrect);
        Assert.Equal(10, Count(Diamond));
        lt.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(3, lt.IsFirstResurrect);
        Assert.Equal(0, Count(Diamond));
        // With PaymentSdk's test flag on, the shortfall is bought and 40 diamonds remain after
        // paying; the flag is cleared right away so later calls fail again.
        PaymentSdk.SetPaidForTest(true);
        lt.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(4, lt.IsFirstResurrect);
        Assert.Equal(40, Count(Diamond));
        PaymentSdk.SetPaidForTest(false);

        // In level mode with a current level set, PayResurrect counts no resurrection and opens
        // ModelLevelGamePanel instead.
        lt.gameModel = GameModel.LevelModel;
        ModelLevelManager.instance.CurLevelID = 1;
        lt.PayResurrect(PayPos.GotoResurrect);
        Assert.Equal(4, lt.IsFirstResurrect);
        Assert.True(Shown("ModelLevelGamePanel"));
        Assert.Equal(5, Logged("Resurrection"));
    }
}

public class UIInterfacePayTests : UIInterfaceTest
{
    [Fact]
    public void PropsAreBoughtInTheStoreWithDiamonds()
    {
        StartGame();
        Items.AddItem(Diamond, 30);
        // With 30 diamonds both props are bought, giving 2 start rides and 4 magnets, one alert
        // per purchase and one 'buy ' request each on the SDK instance.
        lt.PayBuyPropInStore(PropType.StartRideShark, PayPos.GameRunUI);
        lt.PayBuyPropInStore(PropType.Magnet, PayPos.GameRunUI);
        Assert.Equal(2, Count((int)ItemID.StartRide));
        Assert.Equal(4, Count((int)ItemID.Magnet));
        Assert.Equal(new[] { "获得2个鲨鱼冲刺", "获得4个吸铁石" }, UIManager.instance.alertTips);
        Assert.Equal(2, SDKManager.instance.sdkInstance.requests.FindAll(r => r.StartsWith("buy ")).Count);
    }

    [Fact]
    public void PayResultsActByRequestCode()
    {
        StartGame();
        RunPanel();
        Items.AddItem((int)ItemID.Magnet, 1);
        lt.SaveGameStateAndPause();
        // Code 1 with a non-OK result leaves the saved pause in place; code 41 with RESULT_OK
        // resumes the game and uses the magnet, which starts its cooldown.
        lt.OnPayResult(1, 0, 0, false);
        Assert.False(lt.IsGameRunState());
        lt.OnPayResult(41, Payment.RESULT_OK, 0, true);
        Assert.True(lt.IsGameRunState());
        Assert.True(Count((int)ItemID.Magnet) == 0 && PropManger.items[0].isCDing);

        // In the Game level each code grants its reward; 141 is sent twice, and together the codes
        // give double coin, 5 shields, item 100 at level 2, 40 diamonds and one of item 33.
        Application.loadedLevelName = "Game";
        foreach (int code in new[] { 46, 50, 11, 30, 141, 141 })
            lt.OnPayResult(code, Payment.RESULT_OK, 0, true);
        Assert.True(lt.mInf.isDoubleCoin());
        Assert.Equal(5, Count((int)ItemID.Shield));
        Assert.Equal(2, Items.GetItem(100).Level);
        Assert.Equal(40, Count(Diamond));
        Assert.Equal(1, Count(33));

        StoreUI store = Panel<StoreUI>(StoreUI.Name);
        // The store gets a hidden coin animation, which code 101 must switch on.
        store.coinFlashAni = new GameObject("coins").AddComponent<CoinFlashAni>();
        store.coinFlashAni.gameObject.SetActive(false);
        lt.OnPayResult(101, Payment.RESULT_OK, 0, true);
        Assert.True(store.coinFlashAni.gameObject.activeSelf);
        Make("Lottery", typeof(LotteryUI));
        // Sums the owned counts of every lottery prize, so any grant from code 130 shows up as a
        // change.
        Func<int> prizes = () => DataController.lotteryItems.ConvertAll(p => Count(p.itemId)).Sum();
        int before = prizes();
        lt.OnPayResult(130, Payment.RESULT_OK, 0, true);
        Assert.NotEqual(before, prizes());
    }

    [Fact]
    public void APaymentPausesTheRunningGameAndItsResultReachesTheGame()
    {
        StartGame();
        Application.loadedLevelName = "Game";
        GameDataManager.CurrentGaming = true;
        bool runningWhilePaying = true;
        PaymentSdk.SetPaidForTest(true);
        try
        {
            // The callback records the run state at the moment it is called; the test expects the
            // game to be paused then and running again after PayMoney returns.
            PaymentManager.instance.PayMoney(46, 0, 6, "双倍金币", paid => runningWhilePaying = lt.IsGameRunState());
        }
        finally
        {
            // The flag is reset in finally so that a throwing payment does not leave later
            // payments succeeding.
            PaymentSdk.SetPaidForTest(false);
        }
        Assert.False(runningWhilePaying);
        Assert.True(lt.mInf.isDoubleCoin());
        Assert.True(lt.IsGameRunState());
    }
}

public class UIInterfaceSceneTests : UIInterfaceTest
{
    [Fact]
    public void ScenesLoadWithTheirIdsPanelsAndProgress()
    {
        StartGame();
        UIManager.instance.ShowPanel("RolesPanel");
        lt.GotoGameScene();
        Assert.True(Shown(LoadGameSceneUI.Name) && !Shown("RolesPanel"));
        // Each goto action is paired with the GameModel whose number is the level index it should
        // load.
        var scenes = new Dictionary<Action, GameModel> { { lt.GotoGameScene, GameModel.NormalType }, { lt.GotoDaluandouScene, GameModel.怪兽大乱斗 },
            { () => lt.GotoEndlessScene(), GameModel.BossEndless }, { lt.GotoTowerEndlessScene, GameModel.MazeEndLess } };
        int sceneId = -1;
        foreach (var scene in scenes)
        {
            scene.Key();
            Frames(2);
            // Each load stores the next lower scene id, from -1 down to -4 in the order the
            // entries are listed.
            Assert.Equal(sceneId--, GameDataManager.getVali(G_DataType.G_DATA_SCENEID));
            Assert.Equal((int)scene.Value, Application.loadedLevel);
            Assert.Equal(1f, lt.GetLevelLoadProgress());
        }
        UIManager.instance.ShowPanel("MainPanel");
        // The level-model load starts at quality level 0, and quality is set back to 3 before it
        // completes; the test expects no UI music once the level is loaded.
        QualitySettings.SetQualityLevel(0);
        lt.GoToLevelModelScene();
        QualitySettings.SetQualityLevel(3);
        Frames(2);
        Assert.Equal((int)GameModel.LevelModel, Application.loadedLevel);
        Assert.False(Shown("MainPanel"));
        Assert.True(MusicManager.instance.uiMusic == null);

        GameDataManager.CurrentGaming = true;
        Time.timeScale = 0;
        bool loaded = false;
        // GotoMenuScene ends gaming and restores the time scale at once, with progress at 0; two
        // frames later progress is 1 and the callback has run.
        lt.GotoMenuScene(() => loaded = true);
        Assert.False(GameDataManager.CurrentGaming);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0f, lt.GetLevelLoadProgress());
        Frames(2);
        Assert.Equal(1f, lt.GetLevelLoadProgress());
        Assert.True(loaded);
        Assert.Equal((int)GameModel.MainMenu, Application.loadedLevel);
        // When a callback is given, MainPanel stays hidden; the call below without one shows it.
        Shows(false, LoadGameSceneUI.Name, "MainPanel");
        Assert.Equal("MenuBGM", MusicManager.instance.bgm);
        lt.GotoMenuScene();
        Frames(2);
        Assert.True(Shown("MainPanel"));
    }
}

public class UIInterfaceHudTests : UIInterfaceTest
{
    [Fact]
    public void BossBloodCatchDistanceAndViewsReachTheirPanels()
    {
        StartGame();
        RunPanel();
        UI_ModelLevelGamePanel level = Panel<UI_ModelLevelGamePanel>("Level");
        // After 80 and then 20, the label shows the latest distance, and 0.75 equals (80 − 20) /
        // 80.
        lt.SetEnemyPosition(80);
        lt.SetEnemyPosition(20);
        Assert.Equal("20米", level.catchLabel.text);
        Assert.Equal(0.75f, level.catchSlider.value);
        // 25 out of 100 gives a bar value of 0.25.
        lt.UpdateBossBlood(25, 100);
        Assert.Equal(0.25f, level.bossBlood.value);
        lt.ShowBlankView(2);
        lt.ShowWaterView();
        // The blank view at 2 gives a start speed of -0.5, and the water view gives 2.
        Assert.Equal(new[] { -0.5f, 2f }, new[] { ui.blankAnima.startSpeed, ui.waterAnima.startSpeed });
        lt.ShowElectricCollectAni(8, 1);
        Assert.Equal("sqdl_yuanjian_2", ui.electricSprite.spriteName);
    }

    [Fact]
    public void TowerAndBossTutorialsAndTheTowerModelReachTheRunPanel()
    {
        StartGame();
        RunPanel();
        // testTutorialType chooses which tutorial ShowTowerTutorial hands to the guide UI.
        lt.testTutorialType = UITutorialType.bomb;
        lt.ShowTowerTutorial();
        Assert.Equal(UITutorialType.bomb, ui.mGuidUI.tutorialType);
        lt.ShowBossGuidUI();
        Assert.Equal("射击能量结,对boss造成大量伤害!", ui.mGuidUI.tipLabel.text);
        Assert.Contains("BossGuid", Played);
        lt.CloseBossGuidUI();
        Assert.False(ui.mGuidUI.rlContent.activeSelf || ui.mGuidUI.blackBac.activeSelf);

        lt.gameModel = GameModel.LevelModel;
        UI_ModelLevelGamePanel level = Panel<UI_ModelLevelGamePanel>("Level");
        level.message = new ModelLevelGameMessage { levelType = LevelType.LevelType_XP };
        // In level mode with an XP level, the tower skill replaces the normal model.
        lt.ChangeTowerUIModel();
        Assert.True(ui.towerSkill.activeSelf && !level.normalModel.activeSelf);
        ui.towerSliderObj.SetActive(false);
        lt.ChangeTarget();
        Assert.True(level.towerModel.activeSelf);
        // 52 frames is long enough for the tower slider, hidden above, to reappear after
        // ChangeTarget.
        Frames(52);
        Assert.True(ui.towerSliderObj.activeSelf);
    }

    [Fact]
    public void BulletDamageLabelsAreCreatedReusedAndRemoved()
    {
        StartGame();
        Make("Camera", typeof(Camera));
        lt.textureLabel = Make("Damage", typeof(TextureLabel));
        lt.critTextureLabel = Make("Crit", typeof(TextureLabel));
        lt.ShowBulletDamage(12, Vector3.one, false);
        lt.ShowBulletDamage(5, Vector3.one, false);
        lt.ShowBulletDamage(30, Vector3.one, true);
        // Two normal hits make two labels; the crit goes into its own list and is shown with a
        // minus sign.
        Assert.Equal(2, lt.normalLabels.Count);
        Assert.Equal("-30", lt.critLabel[0].content);
        TextureLabel first = lt.normalLabels[0];
        Frames(12);
        Assert.True(first.isHiden && !first.gameObject.activeSelf);
        // Once the first label is hidden, the next hit reuses it instead of adding a third.
        lt.ShowBulletDamage(7, Vector3.zero, false);
        Assert.Equal(2, lt.normalLabels.Count);
        Assert.Equal("-7", first.content);
        Assert.True(first.gameObject.activeSelf);
        lt.GotoMenuScene();
        Frames(3);
        // Leaving for the menu clears both lists and destroys the labels; first == null relies on
        // Unity's overloaded equality for destroyed objects.
        Assert.True(lt.normalLabels.Count + lt.critLabel.Count == 0 && first == null);
    }
}

public class UIInterfaceOfferTests : UIInterfaceTest
{
    [Fact]
    public void LuckyPriceOpensByServerTypesUntilACharge()
    {
        StartGame();
        Assert.False(lt.GetLuckIsOpen(UILuckType.Normal));
        // The server's lucky-type list opens the Normal type; the CX flag or a recorded charge
        // closes it, and so does a list holding only '3'.
        Server("{\"UILuckyTyesId\": \"3,0\"}");
        Assert.True(lt.GetLuckIsOpen(UILuckType.Normal));
        JoymentSDK.JoymengSDK.CX = true;
        Assert.False(lt.GetLuckIsOpen(UILuckType.Normal));
        JoymentSDK.JoymengSDK.CX = false;
        PlayerUtils.Save("ChargeCount", 1);
        Assert.False(lt.GetLuckIsOpen(UILuckType.Normal));
        Server("{\"UILuckyTyesId\": \"3\"}");
        PlayerUtils.Save("ChargeCount", 0);
        Assert.False(lt.GetLuckIsOpen(UILuckType.Normal));

        // With nothing saved the begin time is DateTime.MinValue, and a saved time reads back
        // unchanged.
        Assert.Equal(DateTime.MinValue, lt.GetLuckBeginTime(UILuckType.Normal));
        DateTime begin = new DateTime(2020, 1, 2, 3, 4, 5);
        lt.SetLuckBeginTime(begin, UILuckType.Normal);
        Assert.Equal(begin, lt.GetLuckBeginTime(UILuckType.Normal));
    }

    [Fact]
    public void PagesOpenByTheServerPageData()
    {
        StartGame();
        lt.UIOpenPageId(9);
        Assert.False(Shown(LittleGiftPanel.Name));
        // Page entries take the form 'id_type_count_percentage' and are separated by commas, as
        // AnalysePageData reads them below; page 9 opens once this data exists.
        Server("{\"ATMOpenAdPageInfo\": \"9_9_-1_100,5_5_1_100,4_1_1_100,8_8_1_0,6_2_1_100\", \"ATMOpenDiscountPageInfo\": \"1_13_1_100,2_5_1_100\"}");
        lt.UIOpenPageId(9);
        Assert.True(Shown(LittleGiftPanel.Name));
        UIManager.instance.HidePanel(LittleGiftPanel.Name);
        lt.UIOpenPageId(5);
        Assert.True(Shown(UI_VIPShowPanel.Name));
        UIManager.instance.HidePanel(UI_VIPShowPanel.Name);
        // Page 5 opens once and not a second time, and pages 4 and 8 open nothing; page 8's entry
        // has a percentage of 0.
        lt.UIOpenPageId(5);
        lt.UIOpenPageId(4);
        lt.UIOpenPageId(8);
        Shows(false, UI_VIPShowPanel.Name, EquipmentUI.Name, PushXPanel.Name);
        lt.ShowPushXPanel();
        // Eleven frames after ShowPushXPanel, the upgrade panel is shown.
        Frames(11);
        Assert.True(Shown(UpgradeUI.Name));
        // Once the new-player gift is set, ShowPushPanel no longer shows the little gift.
        lt.SetNewPlayerGift();
        lt.ShowPushPanel();
        Frames(2);
        Assert.False(Shown(LittleGiftPanel.Name));

        PushShowPage page = lt.AnalysePageData("3_2_5_50,1_1_1_1")[0];
        Assert.Equal(new[] { 3, 2, 5, 50 }, new[] { page.pageId, page.pageType, page.showCount, page.showPercentage });
        // Two calls for page 1 and one for page 2 must send only a single ShowChargePage request.
        lt.OpenQhDiscountPage(1);
        lt.OpenQhDiscountPage(1);
        lt.OpenQhDiscountPage(2);
        Assert.Single(SDKManager.instance.sdkInstance.requests, "ShowChargePage");

        string logins = Path.Combine(Application.dataPath, "Resources", "LoginRewardConfig.json");
        List<string> days = JsonMapper.ToObject<List<string>>(File.ReadAllText(logins));
        // The file is emptied so that WriteLoginReward has to rewrite it; the test expects the
        // same day list as before.
        File.WriteAllText(logins, "[]");
        lt.WriteLoginReward();
        Assert.Equal(days, JsonMapper.ToObject<List<string>>(File.ReadAllText(logins)));
    }

    [Fact]
    public void SpecialPagesOpenTheirPanels()
    {
        StartGame();
        // Each special page opens its own panel; for example, GotoResurrect2 opens the gift pack A
        // panel.
        foreach (PageType page in new[] { PageType.EquipUpdate, PageType.FightGif, PageType.PushX, PageType.ChestGift, PageType.GotoResurrect2, PageType.weaponUpdate, PageType.EquipGift })
            lt.ShowSpecialPage(page);
        Shows(true, EquipmentUI.Name, FightGiftUI.Name, PushXPanel.Name, UIChestGiftPanel.Name, UIGiftPackAPanel.Name, WeaponUI.Name, "EquipGiftPanel");
        UIManager.instance.HidePanel(UIGiftPackAPanel.Name);
        UIManager.instance.HidePanel("EquipGiftPanel");
        // Owning the special gift item, role 105 and item 1501 stops GotoResurrect2 and EquipGift
        // from opening their panels again.
        Items.AddItem((int)SpecialItemID.超值礼包_2元礼包, 1);
        Items.AddItem(105, 1);
        Items.AddItem(1501, 1);
        lt.ShowSpecialPage(PageType.GotoResurrect2);
        lt.ShowSpecialPage(PageType.DebirsNoMoney);
        lt.ShowSpecialPage(PageType.EquipGift);
        Shows(false, UIGiftPackAPanel.Name, "EquipGiftPanel");
    }

    [Fact]
    public void StoreAndEndlessGiftsPauseUntilTheyClose()
    {
        StartGame();
        GameDataManager.CurrentGaming = true;
        // Opening the store mid-game pauses the game, and closing it resumes only if the game was
        // running before; a game paused first stays paused.
        lt.OpenStoreUIOnGame();
        Assert.True(Shown(StoreUI.Name) && lt.openStoreOnGame);
        Assert.False(lt.IsGameRunState());
        lt.CloseStoreUI();
        Assert.True(lt.IsGameRunState() && !lt.openStoreOnGame);
        lt.PauseGame();
        lt.OpenStoreUIOnGame();
        lt.CloseStoreUI();
        Assert.False(lt.IsGameRunState());
        lt.ResumeGame();

        // The push chest pauses the game until UIChestGiftPanel.Hide resumes it and clears
        // IsShowPushChest.
        lt.GetPushChest();
        Assert.True(Shown(UIChestGiftPanel.Name));
        Assert.False(lt.IsGameRunState());
        UIChestGiftPanel.Hide();
        Assert.True(lt.IsGameRunState() && !lt.IsShowPushChest);
        lt.OnPlayerSpeedUp();
        Assert.True(Shown(UISpeedUpGiftPanel.Name));
        UIManager.instance.HidePanel(UISpeedUpGiftPanel.Name);
        // The speed-up gift opens on the first speed-up only, and owning its special item also
        // keeps it closed.
        lt.OnPlayerSpeedUp();
        Assert.False(Shown(UISpeedUpGiftPanel.Name));
        UISpeedUpGiftPanel.Hide();
        Items.AddItem((int)SpecialItemID.购买加速带倒计时礼包, 1);
        lt.OnPlayerSpeedUp();
        Assert.False(Shown(UISpeedUpGiftPanel.Name));
    }

    [Fact]
    public void EndlessPanelShowsBossHealthHurtChestsAndParts()
    {
        StartGame();
        Make("Camera", typeof(Camera));
        UIEndlessGamePanel panel = Panel<UIEndlessGamePanel>(UIEndlessGamePanel.Name);
        // 30 out of 120 gives a health value of 0.25.
        lt.SetEndlessBossHealth(30, 120);
        Assert.Equal(0.25f, panel.bossHealth.value);
        // A critical hit shows its damage as -88 in red.
        lt.ShowBossHurtInfo(new BossHurtInfo { hurt = 88, isCrit = true });
        Assert.Equal("-88", panel.hurtLabel.text);
        Assert.Equal(Color.red, panel.hurtLabel.color);
        int children = panel.transform.childCount;
        // A chest generated at the horizontal screen centre is added as the panel's last child at
        // (0, -640, 0).
        lt.GenerateChest(new Vector3(Screen.width / 2f, 0, 0));
        Assert.Equal(new Vector3(0, -640, 0), panel.transform.GetChild(children).localPosition);
        // Type 9 fills collect label 2, matching the electric counts above, where type 7 is entry
        // 0.
        lt.RefreshEndlessUI((PickUpTypeExtend)9, 3);
        Assert.Equal("3", panel.collectLabels[2].text);
    }
}
