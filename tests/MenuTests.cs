/*
 * Tests of start-up, the main menu, small panels and the weapon gift panel, run on a built start
 * scene. The abstract MenuTest captures ServerData's private serverParams and initAddPages when
 * each test object is made, and puts them back in Dispose. Reset clears SDK callbacks and flags,
 * login state, the paid flag and the loaded level, both in the constructor and after the base
 * disposal. Server swaps in server parameters parsed from JSON written with single quotes. Panel,
 * Child and At build inactive panels and widget paths under the UI root, and On turns active flags
 * into a string of 1s and 0s for one-line checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GMGSDK;
using LitJson;
using UnityEngine;
using Xunit;

// Start-up, main menu, small panels and the weapon gift panel.
public abstract class MenuTest : GameTest, IDisposable
{
    /// <summary>
    /// serverParams is private and static, so reflection is how Server replaces it and how Dispose
    /// restores it.
    /// </summary>
    static readonly FieldInfo serverParams = typeof(ServerData).GetField("serverParams", BindingFlags.NonPublic | BindingFlags.Static);
    /// <summary>
    /// Field initializers run for each test object before the constructor's Reset, capturing the
    /// values this test will restore.
    /// </summary>
    readonly object savedParams = serverParams.GetValue(null);
    /// <summary>
    /// Restored by reference, which undoes tests that assign a new list.
    /// </summary>
    readonly List<string> savedPages = ServerData.initAddPages;

    /// <summary>
    /// Resetting at construction gives every test the same SDK flags and an unpaid payment SDK,
    /// whatever the previous test left.
    /// </summary>
    protected MenuTest() { Reset(); }

    static void Reset()
    {
        AldeniaSDK.OnChannelLoginListener = null;
        AldeniaSDK.OnGotPackageListData = null;
        AldeniaSDK.CM = AldeniaSDK.ValidateUI = AldeniaSDK.Operators = false;
        AldeniaSDK.UnReadMailNum = 0;
        DataController.s_Is_LoginSuccess = false;
        PaymentSdk.SetPaidForTest(false);
        Application.loadedLevel = 0;
    }

    /// <summary>
    /// Because MenuTest lists IDisposable itself, this hiding method is the one the interface call
    /// reaches. Base disposal runs first, then the reset and the restores.
    /// </summary>
    public new void Dispose()
    {
        base.Dispose();
        Reset();
        serverParams.SetValue(null, savedParams);
        ServerData.initAddPages = savedPages;
    }

    /// <summary>
    /// Example: "{'RandomControl': 1}" becomes {"RandomControl": 1} before LitJson parses it. Every
    /// single quote is replaced, including any inside values.
    /// </summary>
    protected static void Server(string json) { serverParams.SetValue(null, JsonMapper.ToObject(json.Replace('\'', '"'))); }

    protected void StartScene()
    {
        MakeStartScene();
        Frames(2);
    }

    protected static List<string> Tips { get { return UIManager.instance.alertTips; } }
    protected static Item It(int id) { return ItemManager.instance.GetItem(id); }
    protected static string Top { get { return UIManager.instance.GetTopPanel().name; } }
    /// <summary>
    /// False both for a panel that doesn't exist and for an inactive one.
    /// </summary>
    protected static bool Shown(string name) { GameObject p = UIManager.instance.GetPanel(name); return p != null && p.activeSelf; }
    /// <summary>
    /// Example: active, inactive, active gives "101".
    /// </summary>
    protected static string On(params GameObject[] objects) { return string.Concat(objects.Select(o => o.activeSelf ? "1" : "0")); }
    protected static void Show(string name) { UIManager.instance.ShowPanel(name); }

    // A panel of the UI root as its layout would hold it: built inactive (it wakes when shown), each
    // widget field given a child object of its own.
    protected static T Panel<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.parent = UIManager.instance.transform;
        return Program.FillWidgets(go.AddComponent<T>());
    }

    protected static GameObject Child(Component parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // The widget at path under parent (made when missing).
    protected static T At<T>(GameObject parent, string path) where T : Component
    {
        // Each path segment is found under the previous transform or made as a new child, then the
        // component is fetched or added; "Text/numLabel" makes Text and numLabel the first time it
        // is asked for.
        Transform t = parent.transform;
        foreach (string name in path.Split('/'))
            t = t.Find(name) ?? Child(t, name).transform;
        return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
    }
}

public class MenuStartTests : MenuTest
{
    [Fact]
    public void StartUpInitialisesTheManagersAndHooksTheSdk()
    {
        // A stored version of 1 and a rider of 3 go in before start-up. The test expects the
        // stored version to equal CurVerCode and the rider to be 0 afterwards.
        PlayerUtils.Save("current_version", 1);
        GameDataManager.setVal(G_DataType.RIDER, 3);
        StartScene();

        Assert.Equal(DataController.CurVerCode, PlayerUtils.GetInt("current_version"));
        Assert.Equal(0, GameDataManager.getVali(G_DataType.RIDER));
        Assert.IsType<PetInfImpl>(PetManager.SharedPetManager().mPetInf);
        Assert.NotNull(OpenEgg.OpenEggManager.Instance.mInf);
        Assert.NotNull(ModelLevelUIController.ModelLevelImpl);
        Assert.NotNull(UIAssistToolsManager.Instance.mUIInterface);
        Assert.Same(DataController.instance, AldeniaManager.instance.mUIInf);
        // One string checks several tables: 7 roles, 7 equipment, pay config 0 priced at 6, 5
        // lottery items and a next VIP level.
        Assert.Equal("7 7 6 5 True", RoleManager.instance.GetRoleCount() + " " + EquipmentManager.instance.EquipCount + " " + PayConfigManager.getPayConfig(0).priceInMoney
            + " " + DataController.lotteryItems.Count + " " + VipManager.instance.hasNextLevel());
        Assert.Equal("月卡", MonthGiftMgr.instance.cur_GiftDesc.m_MonthGiftName[0]);

        Assert.Equal(3, UIActivityManager.Instance.bannerPaths.Count);   // the SDK's package list came a frame after its start
        // Calling, with true, the listener that start-up handed to the SDK marks the login as a
        // success.
        AldeniaSDK.OnChannelLoginListener(true);
        Assert.True(DataController.s_Is_LoginSuccess);
    }

    /// <summary>
    /// Counts how many of the tries leave the lottery panel shown two frames after a payment
    /// result. The panel is hidden after each try, so every try starts closed.
    /// </summary>
    int LotteryShows(NoticType code, int tries)
    {
        int shows = 0;
        for (int i = 0; i < tries; i++)
        {
            // An OUT_AND_OTHER result is what an unpaid purchase reports; the others come straight from the payment SDK.
            if (code == NoticType.OUT_AND_OTHER)
                PaymentManager.instance.PayMoney(-1, 0, 6, "武器大礼包", paid => { });
            else
                PaymentManager.instance.onPayResult(-1, (int)code, 0, false);
            Frames(2);
            if (Shown(LotteryModuleUI.Name)) shows++;
            UIManager.instance.HidePanel(LotteryModuleUI.Name);
        }
        return shows;
    }

    [Fact]
    public void PaymentResultOpensTheLotteryHalfTheTimeOnAnOutResultAndTheRedPaperOnSuccess()
    {
        StartScene();
        Panel<LotteryModuleUI>(LotteryModuleUI.Name);
        Panel<PushXPanel>(PushXPanel.Name);
        // A fixed seed keeps the random lottery choice the same between runs.
        UnityEngine.Random.seed = 7;

        // With the loaded level still 0 from Reset, an out result never opens the lottery.
        Server("{'RandomControl': 1}");
        Assert.Equal(0, LotteryShows(NoticType.OUT_AND_OTHER, 10));
        // At the start scene with RandomControl 0, it still never opens.
        Application.loadedLevel = (int)SceneIndex.SceneIndex_Start;
        Server("{'RandomControl': 0}");
        Assert.Equal(0, LotteryShows(NoticType.OUT_AND_OTHER, 10));
        Server("{'RandomControl': 1}");
        // With the push panel shown, ten OUT_AND_KILL results open none.
        PushXPanel.Show();
        Assert.Equal(0, LotteryShows(NoticType.OUT_AND_KILL, 10));
        UIManager.instance.HidePanel(PushXPanel.Name);
        // A success opens the red paper panel and not the lottery.
        Assert.Equal(0, LotteryShows(NoticType.SUCCESS, 10));
        Assert.True(Shown(UIRedPaperPanel.Name));
        // With nothing blocking, about half of 100 out results open the lottery; anything from 35
        // to 65 passes.
        Assert.InRange(LotteryShows(NoticType.OUT_AND_OTHER, 100), 35, 65);
        // Without lottery items the panel never opens.
        DataController.lotteryItems.Clear();
        Assert.Equal(0, LotteryShows(NoticType.OUT_AND_OTHER, 10));
    }

    [Fact]
    public void GiftCardsGrantWhatTheirCaseGrants()
    {
        StartScene();
        Make("Weapons", typeof(RoleWeaponManager));
        StoreUI store = Panel<StoreUI>(StoreUI.Name);
        ResurrectUI resurrect = Panel<ResurrectUI>("ResurrectPanel");
        Show(StoreUI.Name);
        Show("ResurrectPanel");
        // Item 851 and weapon 302 are owned before the cards and still count 1 afterwards, so the
        // cards don't add to items already held.
        ItemManager.instance.AddItem(851, 1);
        ItemManager.instance.AddItem(302, 1);
        // Pet counts and the counts of ids 1 and 2 are taken before the cards, so the increases
        // can be compared.
        int[] pets = Enumerable.Range(31, 4).Select(id => It(id).Count).ToArray();
        int diamonds = It(1).Count, coins = It(2).Count;

        foreach (ItemID card in new[] { ItemID.GiftCard1, ItemID.GiftCard2, ItemID.GiftCard3, ItemID.GiftCard4, ItemID.GiftCard5, ItemID.GiftCardBuying })
            ItemManager.instance.AddItem(card, 1);

        for (int id = 100; id <= 106; id++) Assert.True(It(id).Count == 1 && It(id).Level >= 1, "role " + id);
        for (int id = 850; id <= 856; id++) Assert.Equal(1, It(id).Count);
        for (int id = 300; id <= 306; id++) Assert.Equal(1, It(id).Count);
        Assert.Equal(pets.Select(n => n + 1), Enumerable.Range(31, 4).Select(id => It(id).Count));
        // Ids 1 and 2 rise by 5500 and 20, and CloselyBeast, 1300 and 1301 end at 2.
        Assert.Equal(new[] { diamonds + 5500, coins + 20, 2, 2, 2 }, new[] { 1, 2, (int)ItemID.CloselyBeast, 1300, 1301 }.Select(id => It(id).Count));
        Assert.True(LTUIInterface.instance.IsGetNewPlayerGift());
        // Only the preference gift stays active; the new player gift widgets of the store and the
        // resurrect panel are hidden.
        Assert.Equal("001", On(store.newPlayerGift, resurrect.newPlayerGiftPush, store.preferenceGift));
        // One alert tip per card, in the order the cards were added.
        Assert.Equal(new[] { "恭喜你获得奥特家族大礼包", "恭喜你获得装备大礼包", "恭喜你获得宠物大礼包", "恭喜你获得武器大礼包", "恭喜你获得新手礼包", "恭喜你获得特惠礼包" }, Tips);
    }
}

public class MenuDataTests : MenuTest
{
    [Fact]
    public void ReviewModeWordsFollowTheTestFlagsOrTheSdk()
    {
        StartScene();
        DataController dc = DataController.instance;
        // One string of the validate flag, both button words and two more flags, so each setting
        // is checked in one line.
        Func<string> words = () => dc.UseValidateUI() + " " + dc.GetButtonWord() + "|" + dc.AddButtonWord() + " " + dc.OperatorParamBool() + " " + dc.IsSmallBtnUI();

        Assert.Equal("False 获 取| False True", words());
        // The SDK's validate flag switches the words and the validate result.
        AldeniaSDK.ValidateUI = true;
        Assert.Equal("True 购 买|购买 True True", words());
        // Is_TestGift overrides the SDK flag. With Is_Standard false it gives the plain words and
        // turns off the small-button flag; with Is_Standard true it gives the validate words even
        // with the SDK flag off.
        dc.Is_TestGift = true;
        dc.Is_Standard = false;
        Assert.Equal("False 获 取| False False", words());
        dc.Is_Standard = true;
        AldeniaSDK.ValidateUI = false;
        Assert.Equal("True 购 买|购买 True True", words());

        dc.Is_TestGift = false;
        Assert.False(dc.IsOperator() || dc.IsShowPushInResult() || dc.IsShowCodeBtn() || dc.IsSpecialControl());
        Assert.Equal(-1, dc.IsGeneralControl());
        // With these server values and the operator flag on, all four checks turn true,
        // IsGeneralControl reads 0 instead of -1, and IsSmallBtnUI is false.
        Server("{'SmallBtUI': 1, 'IsPushInResult': 1, 'isCode': 1, 'SpecialControl': 1, 'GeneralControl': 0}");
        AldeniaSDK.Operators = true;
        Assert.True(dc.IsOperator() && dc.IsShowPushInResult() && dc.IsShowCodeBtn() && dc.IsSpecialControl() && !dc.IsSmallBtnUI());
        Assert.Equal(0, dc.IsGeneralControl());

        Assert.False(DataController.IsIos);
        // IsIos is true on an iPhone player but false in the editor, where it follows the script
        // define symbol "ios" even on Android.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.True(DataController.IsIos);
        Application.isEditor = true;
        Assert.False(DataController.IsIos);
        SDKManager.instance.scriptDefineSymbol = "ios";
        Application.platform = RuntimePlatform.Android;
        Assert.True(DataController.IsIos);
    }

    [Fact]
    public void PricesReadInChineseWords()
    {
        StartScene();
        DataController dc = DataController.instance;
        dc.testPrice = 105;
        // testChinese prints the price held in testPrice, 105 here, as words.
        Assert.Contains("testPrice = 一百零五元", Output(dc.testChinese));
        // 999.5 gives the words for 999, amounts under one use the digit 1 with a smaller unit,
        // and 0 and -3 both give "0".
        Assert.Equal("十五元 二十元 九百九十九元 1分钱 1毛钱 0 0", string.Join(" ", new[] { 15, 20, 999.5f, 0.01f, 0.1f, 0, -3 }.Select(dc.GetChinesePrice)));
    }

    [Fact]
    public void QuickUpgradeHistoryGivesTheNewestIdsStillWorthUpgrading()
    {
        StartScene();
        Make("Weapons", typeof(RoleWeaponManager));
        DataController dc = DataController.instance;
        // With nothing saved, the history gives null.
        Assert.Null(dc.GetUpgradeItemId("QUICKUPGRADE", 3));

        // Saving an id that is already held moves it to the end: saving 101, 850, 101 stores
        // "850,101".
        dc.SaveUpgradeItemId(101);
        dc.SaveUpgradeItemId(850);
        dc.SaveUpgradeItemId(101);
        Assert.Equal("850,101", PlayerUtils.GetString("QUICKUPGRADE"));
        dc.SaveUpgradeItemId(102);
        // The newest ids come first, up to the count asked for: history 850,101,102 with a count
        // of 2 gives 102, 101.
        Assert.Equal(new[] { 102, 101 }, dc.GetUpgradeItemId("QUICKUPGRADE", 2));
        // An id at its maximum level is skipped, and the next older one takes its place.
        ItemManager.instance.UpgradeItemTo(101, RoleManager.instance.GetRoleMaxLevel());
        Assert.Equal(new[] { 102, 850 }, dc.GetUpgradeItemId("QUICKUPGRADE", 5));
        ItemManager.instance.UpgradeItemTo(850, EquipmentManager.instance.EquipMaxLeve);
        Assert.Equal(new[] { 102 }, dc.GetUpgradeItemId("QUICKUPGRADE", 5));

        // Pet 32 is set to a count of exactly 1 and pet 33 to 0.
        ItemManager.instance.AddItem(32, 1 - It(32).Count);
        ItemManager.instance.AddItem(33, -It(33).Count);
        foreach (int pet in new[] { 32, 33, 32 }) dc.SaveEvolutionItemId(pet);
        // Evolution ids keep their repeats. Pet 33, with none held, is left out of the result,
        // while 32 shows twice.
        Assert.Equal("32,33,32", PlayerUtils.GetString("QUICKEVOLUTION"));
        Assert.Equal(new[] { 32, 32 }, dc.GetUpgradeItemId("QUICKEVOLUTION", 5));
        dc.SaveEnchantItemId(300);
        dc.SaveEnchantItemId(300);
        Assert.Equal(new[] { 300, 300 }, dc.GetUpgradeItemId("QUICKENCHANT", 5));
        // An imbue level of 5 for weapon 300 removes it from the enchant result.
        PlayerUtils.Save("ImbueLevel_300", 5);
        Assert.Empty(dc.GetUpgradeItemId("QUICKENCHANT", 5));

        // On an iPhone player, saves leave both histories unchanged.
        Application.platform = RuntimePlatform.IPhonePlayer;
        dc.SaveUpgradeItemId(103);
        dc.SaveEnchantItemId(301);
        Assert.Equal("850,101,102 300,300", PlayerUtils.GetString("QUICKUPGRADE") + " " + PlayerUtils.GetString("QUICKENCHANT"));
    }

    [Fact]
    public void SaveGameDataStoresTheChosenRoleAndThePreferenceGiftFlagIsKept()
    {
        // Pet 32, marked as on board before start-up, is the pet that SaveGameData records.
        PlayerUtils.Save("PetAttribute.m_IsOnBoat32", 1);
        StartScene();
        DataController dc = DataController.instance;
        ItemManager.instance.UpgradeItemTo(102, 3);
        ItemManager.instance.UpgradeItemTo(32, 5);
        // Stores role 102 and pet 32 with their levels 3 and 5 in game data, and selects role 102.
        dc.SaveGameData(102);
        Assert.Equal(new[] { 102, 32, 3, 5, 102 },
            new[] { GameDataManager.getVali(G_DataType.ROLE), GameDataManager.getVali(G_DataType.ROLE_PET_ITEM_ID), GameDataManager.getVali(G_DataType.ROLE_LEVEL),
                GameDataManager.getVali(G_DataType.PET_LEVEL), LTUIInterface.instance.GetSelectedRoleId() });

        Assert.False(dc.IsPreferenceGiftBuy());
        dc.SetPreferenceGiftIsBuy(true);
        Assert.True(dc.IsPreferenceGiftBuy());
        dc.SetPreferenceGiftIsBuy(false);
        Assert.False(dc.IsPreferenceGiftBuy());
    }
}

public class MenuMainTests : MenuTest
{
    StartSceneCtrl scene;

    /// <summary>
    /// Builds the start scene only when no UI root exists, and the scene controller only once, so a
    /// second menu shares them. The texture lets the test check its filter mode.
    /// </summary>
    MainUI MainMenu(string name = "MainPanel")
    {
        if (UIManager.instance == null) StartScene();
        if (scene == null) scene = Make("Start", typeof(StartSceneCtrl)).GetComponent<StartSceneCtrl>();
        MainUI ui = Panel<MainUI>(name);
        ui.newActivitySprite.mainTexture = new Texture2D(1, 1);
        return ui;
    }

    MainUI ShownMainMenu()
    {
        MainUI ui = MainMenu();
        Show("MainPanel");
        Frames(1);
        return ui;
    }

    [Fact]
    public void EnableShowsTheButtonsBySdkAndServer()
    {
        // Server and SDK settings go in before the scene and the menu exist, since enabling the
        // menu reads them.
        Server("{'isOpenRoleBtn': 1, 'RandomControl': 1, 'ATMOpenAdPageInfo': '7_5_1_100', 'DoubleGiftBox0': 1}");
        AldeniaSDK.CM = true;
        AldeniaSDK.UnReadMailNum = 3;
        Make("Monsters", typeof(MonsterTypeManager)).GetComponent<MonsterTypeManager>().ShowSnowEffect = true;
        StartScene();
        GameDataManager.setVal(G_DataType.G_GAME_MODEL, 2);
        MainUI ui = ShownMainMenu();

        // The first six widgets are expected hidden and the last seven shown, including the mail
        // badge for 3 unread mails.
        Assert.Equal("0000001111111", On(ui.moreGameBtn, ui.newActivityBtn, ui.setupPanel, ui.tencentLogin, ui.DownloadPetsBtn, ui.objQihooLoginBtn,
            ui.QBBtn, ui.rlNewLottery, ui.SnowEffect, ui.SnowAni.gameObject, ui.objCloseBtn, ui.objRecoverBtn, ui.messageNum.gameObject));
        Assert.Contains(ui.SnowAni.AnimationName, new[] { "xue1", "xue2" });
        // Expects mail count 3, the fm_youyin sprite, and game model put back to 0 from the 2 set
        // before.
        Assert.Equal("3 fm_youyin 0", ui.messageNum.text + " " + ui.musicSprite.spriteName + " " + GameDataManager.getVali(G_DataType.G_GAME_MODEL));
        Assert.Equal(FilterMode.Trilinear, ui.newActivitySprite.mainTexture.filterMode);
        Assert.True(Shown(UI_VIPShowPanel.Name) && Shown(UISignInPanel.Name) && Shown("DoubleGiftBoxPanel") && !Shown("ShowGiftsBoxPanel"));

        AldeniaSDK.UnReadMailNum = 0;
        // A mail count event with no unread mail hides the badge.
        GameEventDispatcher.dispatcherEvent("OnMailCountChangeEvent", new GameEvent("OnMailCountChangeEvent"));
        Assert.False(ui.messageNum.gameObject.activeSelf);

        // Showing the menu again on an iPhone player, without CM, server flags or snow, leaves
        // only the new activity button of these six active.
        UIManager.instance.HidePanel("MainPanel");
        AldeniaSDK.CM = false;
        Server("{}");
        MonsterTypeManager.instance.ShowSnowEffect = false;
        Application.platform = RuntimePlatform.IPhonePlayer;
        Show("MainPanel");
        Assert.Equal("100000", On(ui.newActivityBtn, ui.QBBtn, ui.rlNewLottery, ui.SnowEffect, ui.SnowAni.gameObject, ui.objCloseBtn));
    }

    [Fact]
    public void StartShowsTheAdsAndPastTheFirstStartStartsTheOperatorSdk()
    {
        // An init page named VIP makes the VIP panel show with the menu.
        ServerData.initAddPages = new List<string> { "VIP" };
        PaymentManager.instance.paymentSdk.isHaveInternet = false;
        MusicManager.instance.isShowMusic = false;
        MainUI ui = ShownMainMenu();
        Assert.False(MusicManager.instance.IsMusicOn);
        Assert.True(Shown(UI_VIPShowPanel.Name));
        Assert.Same(scene, ui.sceneCtrl);
        // After five 0.1 steps the start ad has been requested, and on a first start the daily
        // login panel stays closed.
        Frames(5, 0.1f);
        Assert.Contains("showInitAd", AldeniaManager.instance.aldeniaSDK.calls);
        Assert.False(Shown("DailyLoginPanel"));

        // Past the first start, the daily login panel opens after a delay: it is closed after 0.4
        // and open after a further 0.2.
        PlayerUtils.Save("IsFirstEnterGame", 1);
        MainMenu("MainPanel2");
        Show("MainPanel2");
        Frames(1, 0.4f);
        Assert.False(Shown("DailyLoginPanel"));
        Frames(1, 0.2f);
        Assert.True(Shown("DailyLoginPanel"));
    }

    [Fact]
    public void ButtonsOpenWhatTheyName()
    {
        MainUI ui = ShownMainMenu();
        var buttons = new (Action, string)[] {
            (ui.OnHelpButtonClick, "HelpPanel"), (ui.OnAboutButtonClick, "AboutPanel"), (ui.ShowActivity, "ActivityPanel"),
            (ui.OnGiftBox, "GifPanel"), (ui.OnPet, PetUI.Name), (ui.OnVIP, UI_VIPShowPanel.Name), (ui.OpenKefu, KefuUI.Name),
            (ui.ShowInputCode, "InputCodeView"), (ui.ShowSignInPanel, UISignInPanel.Name),
            (ui.ShowDifficultChoice, DifficultyChoice.Name), (ui.ShowLottery, LotteryModuleUI.Name), (ui.ShowCardUI, "CardChoosePanel") };
        // Each click must bring its named panel to the top.
        foreach (var (click, panel) in buttons)
        {
            click();
            Assert.Equal(panel, Top);
        }

        // The message button asks the SDK for the mail dialog; with no activity, the new activity
        // button only raises a tip.
        ui.OnMessageClick();
        ui.GetNewActivity();
        Assert.Contains("showMailDialogT normal", AldeniaManager.instance.aldeniaSDK.calls);
        Assert.Equal("当前暂无活动", Tips.Last());

        ui.OnSetupButtonClick();
        Assert.True(ui.setupPanel.activeSelf);
        ui.OnSetupButtonClick();
        Assert.False(ui.setupPanel.activeSelf);

        // Sound toggles music, the button sprite and the mute flag together, and a second click
        // restores them.
        bool mute = LTUIInterface.instance.IsMute;
        ui.OnSoundButtonClick();
        Assert.Equal("False fm_jingyin " + !mute, MusicManager.instance.IsMusicOn + " " + ui.musicButton.normalSprite + " " + LTUIInterface.instance.IsMute);
        ui.OnSoundButtonClick();
        Assert.Equal("True fm_youyin " + mute, MusicManager.instance.IsMusicOn + " " + ui.musicButton.normalSprite + " " + LTUIInterface.instance.IsMute);

        // Close asks the SDK to exit the game.
        ui.OnClose();
        Assert.Contains("ExitGame", SDKManager.instance.sdkInstance.requests);
    }

    [Fact]
    public void StartGameSetsTheModeAndZoomsIntoTheScene()
    {
        // A discount page setting is present, so starting a game also requests the charge page.
        Server("{'ATMOpenDiscountPageInfo': '1_13_1_100'}");
        MainUI ui = ShownMainMenu();
        // The clicked object's name carries the mode; GameModel_2 sets game model 2.
        ui.StartGame(Child(ui, "GameModel_2"));

        Assert.Equal(2, GameDataManager.getVali(G_DataType.G_GAME_MODEL));
        Assert.Equal((GameModel)2, LTUIInterface.instance.gameModel);
        // The menu hides and the scene controller zooms in.
        Assert.False(ui.gameObject.activeSelf);
        Assert.True(scene.zoomedIn);
        Assert.Contains("ShowChargePage", SDKManager.instance.sdkInstance.requests);
    }

    [Fact]
    public void DownloadPetsAsksFirstAndNeedsAConnection()
    {
        StartScene();
        Make("PetModels", typeof(PetModelManager)).GetComponent<PetModelManager>().m_PetModels = new GameObject[0];
        MainUI ui = ShownMainMenu();

        // The download first asks through the notice panel, and declining does nothing.
        ui.ShowDownloadTips();
        Assert.Equal(NoticeUI.Name, Top);
        NoticeUI.callback(false);
        // Accepting without a connection only raises a tip; with a connection, the download panel
        // opens.
        PaymentManager.instance.paymentSdk.isHaveInternet = false;
        NoticeUI.callback(true);
        Assert.Equal(new[] { "网络未连接" }, Tips);
        Assert.False(Shown(DownloadPetUI.Name));
        PaymentManager.instance.paymentSdk.isHaveInternet = true;
        NoticeUI.callback(true);
        Assert.True(Shown(DownloadPetUI.Name));
    }

    [Fact]
    public void RestorePurchasesOnIosRestoresEachProductOnce()
    {
        MainUI ui = MainMenu();
        Make("Weapons", typeof(RoleWeaponManager));
        // Off iPhone, the restore button sets no alert callback.
        ui.OnClickRecoverBtn();
        Assert.Null(IOSSDKManager.instance.onAlertButton);

        Application.platform = RuntimePlatform.IPhonePlayer;
        ui.OnClickRecoverBtn();
        // In the alert, button 1 starts no restore, while button 0 hooks the restore callback.
        IOSSDKManager.instance.onAlertButton("1");
        Assert.Null(IOSPaymentManager.instance.onRestored);
        IOSSDKManager.instance.onAlertButton("0");
        // Six restored products, with pets twice. The test expects VIP level 2, each role, pet,
        // weapon and equipment id at a count of 1, and one tip per callback.
        foreach (string product in new[] { "vip2", "automfamily", "pets", "weapons", "equipgift", "pets" })
            IOSPaymentManager.instance.onRestored(true, 0, "com.taltetix.runaltraman." + product);

        Assert.Equal(2, VipManager.instance.getVipLevel());
        for (int id = 100; id <= 106; id++) Assert.True(It(id).Count == 1 && It(id).Level >= 1, "role " + id);
        foreach (int id in Enumerable.Range(31, 4).Concat(Enumerable.Range(300, 7)).Concat(Enumerable.Range(850, 7)))
            Assert.Equal(1, It(id).Count);
        Assert.Equal(6, Tips.Count);

        // A second press after restoring shows a tip instead of the alert.
        IOSSDKManager.instance.onAlertButton = null;
        ui.OnClickRecoverBtn();
        Assert.Null(IOSSDKManager.instance.onAlertButton);
        Assert.Equal("已经恢复过应用内购买，请勿重复恢复！", Tips.Last());
    }

    [Fact]
    public void TheBuildsChannelShowsItsLoginButtonUntilASuccessfulLogin()
    {
        // The channel comes from this resource text. Writing _360 makes the menu show that
        // channel's login button, and the finally block writes Default back.
        string setting = Path.Combine(Application.dataPath, "Resources", "GameChannel.txt");
        File.WriteAllText(setting, "_360");
        try
        {
            MainUI ui = ShownMainMenu();
            Assert.Equal("10", On(ui.objQihooLoginBtn, ui.objAnZhiLoginBtn));
            // A failed login keeps the button; a successful one hides it.
            ui.OnClickLoginBtn();
            AldeniaSDK.OnChannelLoginListener(false);
            Assert.True(ui.objQihooLoginBtn.activeSelf);
            AldeniaSDK.OnChannelLoginListener(true);
            Assert.Equal("00", On(ui.objQihooLoginBtn, ui.objAnZhiLoginBtn));
        }
        finally
        {
            File.WriteAllText(setting, "Default");
        }
        GameChannel absent = GameChannel._360;
        // Read inside InTempData, the current channel is Default.
        InTempData(() => absent = GameDataManager.getCurrentChannel());
        Assert.Equal(GameChannel.Default, absent);
    }
}

public class MenuPanelTests : MenuTest
{
    /// <summary>
    /// Records OnApplicationQuit, so the exit dialog's quit can be observed.
    /// </summary>
    public class QuitProbe : MonoBehaviour
    {
        public bool quit;
        void OnApplicationQuit() { quit = true; }
    }

    [Fact]
    public void ExchangePanelTradesFragmentsForItems()
    {
        StartScene();
        AldeniaSDK.CM = true;
        ExchangePanelUI ex = Panel<ExchangePanelUI>("ExchangePanel");
        // Three entries, each a child of the panel; the first call of entry builds the widget
        // paths the panel fills.
        ex.items = new GameObject[3];
        // An entry's widgets as text (made on the first call).
        Func<int, string> entry = i => At<UILabel>(ex.items[i], "Text/numLabel").text + " " + At<UISprite>(ex.items[i], "ProgressBar/foreground").fillAmount
            + " " + At<UILabel>(ex.items[i], "Label").text + " " + At<UISprite>(ex.items[i], "icon").spriteName + " " + At<UISprite>(ex.items[i], "Sprite").spriteName;
        for (int i = 0; i < 3; i++)
        {
            ex.items[i] = Child(ex, "item" + i);
            entry(i);
        }
        ItemManager.instance.AddItem(51, 12);
        ItemManager.instance.AddItem(52, 5);
        Show("ExchangePanel");

        Assert.False(ex.goodsReward.activeSelf);
        // With 12 of 10 fragments the bar is full at 1; with 5 of 10 it is half full.
        Assert.Equal("12/10 1 兑换奖励1 item_20 item_51", entry(0));
        Assert.Equal("5/10 0.5 超级护盾 item_3 item_52", entry(1));

        // Button2, with only 5 fragments, changes nothing and raises the shortage tip. Button1
        // takes 10 of the 12 fragments and grants item 20.
        ex.gameObject.SendMessage("OnClickButton", Child(ex, "Button2"));
        Assert.Equal("5 0", It(52).Count + " " + It(3).Count);
        ex.gameObject.SendMessage("OnClickButton", Child(ex, "Button1"));
        Assert.Equal("2 1", It(51).Count + " " + It(20).Count);
        // The entry is refreshed to 2/10 after the trade.
        Assert.StartsWith("2/10 0.2", entry(0));
        Assert.Equal(new[] { "宠物碎片2不足!", "兑换兑换奖励1成功!" }, Tips);

        // The goods reward opens the toy exchange panel, and OnClose hides the exchange panel.
        ex.OnGoodsReward();
        Assert.Equal("ToyExchangePanel", Top);
        ex.gameObject.SendMessage("OnClose");
        Assert.False(ex.gameObject.activeSelf);
    }

    [Fact]
    public void ExitDialogQuitsOrHides()
    {
        StartScene();
        QuitProbe probe = Make("Probe", typeof(QuitProbe)).GetComponent<QuitProbe>();
        ExitUI exit = Panel<ExitUI>("ExitGamePanel");
        Show("ExitGamePanel");
        // Cancel and close hide the dialog without quitting; only OnSure reaches the quit message.
        exit.OnCancel();
        Assert.False(exit.gameObject.activeSelf);
        Show("ExitGamePanel");
        exit.OnClose();
        Assert.False(exit.gameObject.activeSelf || probe.quit);
        exit.OnSure();
        Assert.True(probe.quit);
    }

    [Fact]
    public void PushConfirmGrantsTenDiamondsOnce()
    {
        StartScene();
        PushConfirmUI push = Panel<PushConfirmUI>("PushConfirmPanel");
        Show("PushConfirmPanel");
        int diamonds = It(1).Count;
        // OK grants 10 of id 1 and one tip, then the panel is destroyed, which Unity's == null
        // check detects.
        push.OnClickOK();
        Assert.Equal(diamonds + 10, It(1).Count);
        Assert.Equal(new[] { "恭喜获得10钻石" }, Tips);
        Assert.True(push == null);
    }

    [Fact]
    public void XPanelSlidesInOnEveryEnable()
    {
        StartScene();
        XAutoManUI x = Panel<XAutoManUI>(XAutoManUI.Name);
        // Slides from x 600 over 0.3 seconds. The loop checks that the panel starts at 600 and
        // reaches 0 on each of two shows, so the tween restarts on every enable.
        x.tp.from = new Vector3(600, 0, 0);
        x.tp.duration = 0.3f;
        for (int i = 0; i < 2; i++)
        {
            Show(XAutoManUI.Name);
            Assert.Equal(600, x.tp.transform.localPosition.x);
            Frames(5);
            Assert.Equal(0, x.tp.transform.localPosition.x);
            x.OnClose();
            Assert.False(x.gameObject.activeSelf);
        }
    }
}

public class MenuWeaponGiftTests : MenuTest
{
    UIWeaponGiftPanel gift;

    /// <summary>
    /// Seven card anchors, each with a position tween to (100*i, 50, 0) and a scale tween, plus a
    /// ping-pong swing under the last card and one entry in each show list.
    /// </summary>
    void GiftScene()
    {
        StartScene();
        Make("Weapons", typeof(RoleWeaponManager));
        gift = Panel<UIWeaponGiftPanel>("UIWeaponGiftPanel");
        // The price widget's own fields get child objects too.
        Program.FillWidgets(gift.GiftPrice);
        gift.EndPos = new Transform[7];
        for (int i = 0; i < 7; i++)
        {
            gift.EndPos[i] = Child(gift, "card" + i).transform;
            gift.EndPos[i].gameObject.AddComponent<TweenPosition>().to = new Vector3(100 * i, 50, 0);
            gift.EndPos[i].gameObject.AddComponent<TweenScale>();
        }
        TweenRotation swing = Child(gift.EndPos[6], "swing").AddComponent<TweenRotation>();
        swing.to = new Vector3(0, 0, 10);
        swing.style = UITweener.Style.PingPong;
        gift.m_NormalShowList.Add(Child(gift, "normal"));
        gift.m_MonthGiftShowList.Add(Child(gift, "month"));
    }

    [Fact]
    public void ShowSetsThePriceAndTheMonthGiftTexts()
    {
        GiftScene();
        // Showing for weapon 300 plays the gift sound, sets the price and button text, and starts
        // card 3 at a scale of 0.1, with the month gift entry hidden.
        UIWeaponGiftPanel.Show(300);
        Assert.True(gift.gameObject.activeSelf);
        Assert.Contains("WeaponGif", MusicManager.instance.played);
        Assert.Equal("6元 获得", gift.GiftPrice.priceNum.text + " " + gift.BtnName.text);
        Assert.Equal(Vector3.one * 0.1f, gift.EndPos[3].localScale);
        Assert.False(gift.m_MonthGiftShowList[0].activeSelf);

        // The validate flag changes the button text.
        AldeniaSDK.ValidateUI = true;
        UIWeaponGiftPanel.Show(300);
        Assert.Equal("6元购买", gift.BtnName.text);

        // A month gift charge id switches the panel to month gift mode. The description, info
        // button and button texts change, and the month entry shows instead of the normal one;
        // without the validate flag the button text changes again.
        MonthGiftMgr.instance.cur_GiftDesc.m_MonthGiftChargeIds = new[] { 0 };
        UIWeaponGiftPanel.Show(300);
        Assert.Equal("购买月卡即可获赠全部人物，\n费用30元每月，每天可领取大量道具奖励", gift.textMonthGiftDesc.text);
        Assert.Equal("特权说明 立即购买 10", gift.textInfoButton.text + " " + gift.BtnName.text + " " + On(gift.m_MonthGiftShowList[0], gift.m_NormalShowList[0]));
        AldeniaSDK.ValidateUI = false;
        UIWeaponGiftPanel.Show(300);
        Assert.Equal("立即订购", gift.BtnName.text);

        // The info button opens the month gift panel.
        gift.OnClickInfoButton();
        Assert.Equal("MonthGiftPanel", Top);
    }

    [Fact]
    public void CardAnimationRunsEachCardAndStopsTheSwing()
    {
        GiftScene();
        UIWeaponGiftPanel.Show();
        TweenRotation swing = gift.EndPos[6].GetComponentInChildren<TweenRotation>();
        // The animation event starts the card animation, and after 0.5 the swing is still
        // ping-ponging.
        Make("AniEvent", typeof(WeaponAniEventMgr)).SendMessage("PlayWeaponGiftAni");
        Frames(5, 0.1f);
        Assert.Equal(UITweener.Style.PingPong, swing.style);
        // After another 0.8, each card sits at its tween target with scale one, and the swing is
        // set to play once toward zero.
        Frames(8, 0.1f);
        for (int i = 0; i < 7; i++)
            Assert.Equal(new[] { new Vector3(100 * i, 50, 0), Vector3.one }, new[] { gift.EndPos[i].localPosition, gift.EndPos[i].localScale });
        Assert.Equal(UITweener.Style.Once, swing.style);
        Assert.Equal(Vector3.zero, swing.to);
    }

    [Fact]
    public void BuyingGrantsEachMissingWeaponOnlyWhenPaid()
    {
        GiftScene();
        UIWeaponGiftPanel.Show();
        // Unpaid, no weapon is granted and the panel stays open.
        gift.OnBuyWeaponGift();
        for (int id = 300; id <= 306; id++) Assert.Equal(0, It(id).Count);
        Assert.True(gift.gameObject.activeSelf);

        // Weapon 303 is already owned. A paid buy brings every weapon from 300 to 306 to exactly 1
        // and closes the panel.
        ItemManager.instance.AddItem(303, 1);
        PaymentSdk.SetPaidForTest(true);
        gift.OnBuyWeaponGift();
        for (int id = 300; id <= 306; id++) Assert.Equal(1, It(id).Count);
        Assert.False(gift.gameObject.activeSelf);
    }

    [Fact]
    public void WeaponCardAndEffectsShowWhatTheyAreAskedFor()
    {
        StartScene();
        Make("Weapons", typeof(RoleWeaponManager));
        WeaponCard card = Program.FillWidgets(Make("Card", typeof(WeaponCard)).GetComponent<WeaponCard>());
        // Weapon 301 shows a damage of 200.
        card.Show(301);
        Assert.Equal("200", card.WeaponDamage.text);

        UIWeaponEffect fx = Program.FillWidgets(Make("Effect", typeof(UIWeaponEffect)).GetComponent<UIWeaponEffect>());
        Func<string> glows = () => fx.ShowEffect + " " + On(fx.NormalEffect, fx.ImbueEffect, fx.NormalEffectCouple, fx.ImbueEffectCouple);
        // HideAllEffect(false) reports ShowEffect false, with only the couple effects active.
        // HideAllEffect(true) followed by ShowImbueEffect(false) gives the normal and imbue
        // effects without the couple ones, and ShowImbueEffect(true) gives all four.
        fx.HideAllEffect(false);
        Assert.Equal("False 0011", glows());
        fx.HideAllEffect(true);
        fx.ShowImbueEffect(false);
        Assert.Equal("True 1100", glows());
        fx.ShowImbueEffect(true);
        Assert.Equal("True 1111", glows());
    }
}
