/*
 * Drives the level mode's records, entry rules, stamina display, level detail panel and push-offer
 * panel through the game's own singletons, then asserts on saved player strings, item counts,
 * labels and the UI manager's tip list. The abstract base builds each panel from a bare GameObject
 * by reflection, so every public widget field has a child to point at before the panel is
 * activated and shown. Every test calls Start (or Push, which calls it) first, and later steps
 * depend on state that earlier steps in the same test left in the singletons and saved values.
 */
using System;
using System.IO;
using System.Reflection;
using GMGSDK;
using UnityEngine;
using Xunit;
using static PushType;
using static ItemID;
using Detail = UI_ModelLevelShowPanel;

// Level mode: the panels are built here as their prefabs would hold them.
public abstract class LevelTest : GameTest
{
    protected static ModelLevelCompleteManager Records { get { return ModelLevelCompleteManager.instance; } }
    protected static ModelLevelManager Levels { get { return ModelLevelManager.instance; } }
    protected static UIManager UI { get { return UIManager.instance; } }

    /// <summary>
    /// Creates a named child under parent and adds a T to it; the Transform case in G hands back
    /// the child's existing Transform instead of a new one.
    /// </summary>
    protected static T W<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    protected static GameObject G(GameObject parent, string name) { return W<Transform>(parent, name).gameObject; }
    /// <summary>
    /// Find matches exact child names, so this only reaches children added with fixed names such as
    /// RewardList or Count, not the indexed ones Fill creates.
    /// </summary>
    protected static string Label(Transform t, string child) { return t.Find(child).GetComponent<UILabel>().text; }
    protected static void Add(ItemID id, int n) { ItemManager.instance.AddItem(id, n); }
    protected static void Add(int id, int n) { ItemManager.instance.AddItem(id, n); }
    protected static int Count(ItemID id) { return ItemManager.instance.GetItem(id).Count; }
    /// <summary>
    /// back counts from the newest tip: 1 is the last tip raised, 2 the one before it.
    /// </summary>
    protected static string Tip(int back = 1) { return UI.alertTips[UI.alertTips.Count - back]; }

    protected void Start()
    {
        MakeStartScene();
        Frames(2);
    }

    // Each widget field gets a child of its name holding the widget (three for an array); the
    // game's own components get theirs in turn.
    protected static T Fill<T>(T panel) where T : Component
    {
        // Each child is named after its field plus an index, e.g. starRewards0..starRewards2 or
        // tweenScale0, and a GameObject field gets the child itself. Game-assembly components are
        // filled recursively so their own fields are populated too.
        foreach (FieldInfo f in panel.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) continue;
            Array parts = Array.CreateInstance(t, f.FieldType.IsArray ? 3 : 1);
            for (int i = 0; i < parts.Length; i++)
            {
                GameObject child = G(panel.gameObject, f.Name + i);
                // GetComponent comes first because a Transform (or any component already on the
                // child) cannot be added twice.
                Component c = t == typeof(GameObject) ? null : child.GetComponent(t) ?? child.AddComponent(t);
                if (c != null && t.Assembly == typeof(ItemManager).Assembly) Fill(c);
                parts.SetValue(c ?? (object)child, i);
            }
            // A single field receives element 0; an array field receives the whole three-element
            // array, which is why tests index starTargets and starRewards from 0 to 2.
            f.SetValue(panel, f.FieldType.IsArray ? parts : parts.GetValue(0));
        }
        return panel;
    }

    // A panel under the UI root, built inactive, then shown.
    protected T Panel<T>(string name) where T : Component
    {
        // The GameObject is deactivated before the component is added, so under Unity's rules the
        // panel's Awake and OnEnable wait until ShowPanel activates it, by which time Fill has set
        // every field.
        GameObject go = G(UI.gameObject, name);
        go.SetActive(false);
        T p = Fill(go.AddComponent<T>());
        if (p is Detail s)
        {
            // These extras fall outside Fill's field-name-plus-index rule: sprites on the star
            // targets, a RewardList label and an IsGet child under each star reward, and a grid
            // component on the reward grid.
            for (int i = 0; i < 3; i++)
            {
                s.starTargets[i].gameObject.AddComponent<UISprite>();
                W<UILabel>(s.starRewards[i].gameObject, "RewardList");
                G(s.starRewards[i].gameObject, "IsGet");
            }
            s.probablyRewardGrid.gameObject.AddComponent<UIGrid>();
        }
        UI.ShowPanel(name);
        return p;
    }

    protected Detail ShowLevel(int levelId)
    {
        // The existing detail instance is reused, so repeated calls refresh one panel and a panel
        // built earlier in a test is the one that gets updated.
        Detail p = Detail.instance ?? Panel<Detail>(Detail.Name);
        // The current level ID is set before the message is fetched, and before Flush runs, so
        // entry and record calls made after the panel is shown apply to this level.
        Levels.CurLevelID = levelId;
        p.message = Levels.getModelLevelShowMessage(levelId);
        p.Flush();
        return p;
    }
}

public class LevelRecordTests : LevelTest
{
    [Fact]
    public void FirstStartOpensLevelOneAndResultsKeepTheBest()
    {
        Start();
        // A fresh start reports level 1 as the last opened level and zero stars in total.
        Assert.Equal(new[] { 1, 0 }, new[] { Levels.lastLevelIndex(), Records.GetAllStarNumber() });

        Levels.CurLevelID = 1;
        Records.UpdateMessage(500, 2, false, true);
        // The fourth argument true on a first clear raises the next challenge to 2 and adds one
        // level-open item; repeating it at 101 leaves the count at 1.
        Assert.Equal(new[] { 2, 1 }, new[] { Records.NextChallengeLevel(), Count(LevelOpen) });
        Records.UpdateMessage(300, 1, false, true);
        Assert.Equal(new[] { 1, 2 }, new[] { Count(LevelOpen), Records.GetStarNum(1) });
        Records.UpdateMessage(600, 3, false, false);

        Levels.CurLevelID = 2;
        Records.UpdateMessage(40, 1, true, false);
        Records.UpdateMessage(50, 1, true, false);
        Records.UpdateMessageStar(2);
        Records.UpdateMessageStar(1);
        // Each saved record is id_stars_score_flag joined by '#', with uncleared levels padded as
        // zeros (3_0_0_0). Level 1 keeps its best 3 stars and 600 score from 500, 300 and 600.
        // With the third argument true, level 2 keeps the lower score, 40 over 50.
        Assert.StartsWith("1_3_600_1#2_2_40_1#3_0_0_0#", PlayerUtils.GetString("complete_message"));
        Records.UpdateMessage(30, 0, true, false);
        // A later 30 with 0 stars replaces the score but not the 2 stars, so the star total stays
        // 3 + 2 = 5.
        Assert.StartsWith("1_3_600_1#2_2_30_1#", PlayerUtils.GetString("complete_message"));
        Assert.Equal(5, Records.GetAllStarNumber());

        Levels.CurLevelID = 10;   // the last level, with the next one to open
        Records.UpdateMessage(70, 2, false, true);
        Assert.Contains("#10_2_70_", PlayerUtils.GetString("complete_message"));
    }

    [Fact]
    public void SavedRecordsAreReadSortedPaddedAndReopenedByTheLevelOpenCount()
    {
        // The saved records are out of order and cover only levels 1 and 2, which tests that
        // loading sorts them and pads the rest up to level 10.
        PlayerUtils.Save("complete_message", "2_1_9_0#1_3_70_1");
        Start();
        // Level 1 is cleared yet the next challenge is 1, because no level-open items are held.
        // With 4 items the next challenge is 4, and with 24 it stops at 10.
        Assert.Equal(new[] { 3, 1, 0, 1 }, new[] { Records.GetStarNum(1), Records.GetStarNum(2), Records.GetStarNum(10), Records.NextChallengeLevel() });
        Add(LevelOpen, 4);
        Assert.Equal(4, Records.NextChallengeLevel());
        Add(LevelOpen, 20);
        Assert.Equal(10, Records.NextChallengeLevel());
    }
}

public class LevelEnterTests : LevelTest
{
    [Fact]
    public void EnterButtonSpendsStaminaHidesThePanelsAndEntersOnce()
    {
        Start();
        // A bare level-list panel stands in for the list that entering a level should hide.
        GameObject list = G(UI.gameObject, ModelLevel_Gamelevel.Name);
        Detail panel = ShowLevel(1);
        panel.clickEnterGameButton();
        Frames(2);
        Assert.Equal((int)GameModel.LevelModel, Application.loadedLevel);
        // The loaded scene index is reset to 0 so the next click can be checked without this
        // entry's value left over.
        Application.loadedLevel = 0;
        Assert.False(panel.gameObject.activeSelf || list.activeSelf);
        Assert.True(UI.GetPanel(LoadGameSceneUI.Name).activeSelf);
        // Stamina is reported as a string, and one entry takes it from 5 to "4".
        Assert.Equal("4", Levels.getPhysicalNumber());

        UI.HidePanel(LoadGameSceneUI.Name);
        // With the loading panel hidden again, a second click neither reopens it nor spends
        // stamina.
        panel.clickEnterGameButton();
        Assert.False(UI.GetPanel(LoadGameSceneUI.Name).activeSelf);
        Assert.Equal("4", Levels.getPhysicalNumber());
    }

    [Fact]
    public void EachRefusalShowsItsTipAndEntersNothing()
    {
        Start();
        Detail panel = ShowLevel(2);
        // Three refusals in this order: level 2 before level 1 is passed, level 3 with too few
        // stars after 3 level-open items, and then any entry once five direct enterGame calls have
        // used up all five stamina.
        panel.clickEnterGameButton();
        Add(LevelOpen, 3);
        ShowLevel(3).clickEnterGameButton();
        Levels.CurLevelID = 1;
        // Only three tips are expected at 167, so these direct enterGame calls add no tip of their
        // own.
        for (int i = 0; i < 5; i++) Levels.enterGame();
        panel.clickEnterGameButton();

        Assert.Equal(new[] { "上一关尚未通过，无法进入游戏！", "已获得星星数不足，无法开启本关卡！", "体力不足，无法进入关卡！" }, UI.alertTips.ToArray());
        Assert.True(panel.gameObject.activeSelf);
        Assert.Null(UI.GetPanel(LoadGameSceneUI.Name));
        Assert.Equal("0", Levels.getPhysicalNumber());
        // With the permanent-stamina key set, enterGame succeeds even though the stamina string
        // reads "0".
        PlayerUtils.Save("ModelLevelPermanentPhysical", 1);
        Assert.Equal(EnterGameResult.Success, Levels.enterGame());
    }
}

public class LevelStaminaTests : LevelTest
{
    [Fact]
    public void StaminaShowsCountAndRecoveryTimeUntilItIsPermanent()
    {
        Start();
        UI_Physical p = Panel<UI_Physical>("Physical");
        Assert.Equal(new[] { "x5", "" }, new[] { p.physicalPoint.text, p.remainTime.text });
        Levels.CurLevelID = 1;
        Levels.enterGame();
        // Entering spends stamina at once, yet the label still reads x5 after 0.1 s and x4 only
        // after another 0.15 s, so the panel refreshes on a timer.
        Frames(1, 0.1f);
        Assert.Equal("x5", p.physicalPoint.text);
        Frames(1, 0.15f);
        Assert.Equal("x4", p.physicalPoint.text);
        // The recovery countdown starts at 30:00, and the pattern allows 29:59 or 29:58 for time
        // already passed when the label is read.
        Assert.Matches("^(30:00|29:5[89])$", p.remainTime.text);

        p.OnClickBuyPhysicalButton();
        Assert.True(UI.GetPanel("ModelLeveBuyPhysicalPanel").activeSelf);

        PlayerUtils.Save("ModelLevelPermanentPhysical", 1);
        // Once stamina is permanent, the label shows full stamina and the permanent text, and the
        // buy button hides.
        Frames(3, 0.1f);
        Assert.Equal(new[] { "x5", "永久体力" }, new[] { p.physicalPoint.text, p.remainTime.text });
        Assert.False(p.button.gameObject.activeSelf);

        // The label is blanked to show that later frames no longer rewrite it while stamina is
        // permanent, while reactivating the panel does.
        p.physicalPoint.text = "";
        Frames(3, 0.1f);
        Assert.Equal("", p.physicalPoint.text);
        p.gameObject.SetActive(false);
        p.gameObject.SetActive(true);
        Assert.Equal("x5", p.physicalPoint.text);
    }
}

public class LevelDetailTests : LevelTest
{
    [Fact]
    public void OnEnableAsksForTheGiftPageAndShowsThePlatformsButtons()
    {
        Start();
        Detail p = null;
        // The "-" marker splits the captured log into output from the first 0.05 s frame and
        // output from the next 0.06 s frame. The expected Log line must be the first entry after
        // the marker, so it appears only in the second frame.
        string log = Output(() =>
        {
            p = Panel<Detail>(Detail.Name);
            Frames(1, 0.05f);
            Console.WriteLine("-");
            Frames(1, 0.06f);
        });
        Assert.Matches("^-\\s+\\[Log\\] 显示页面数据为空", log.Substring(log.IndexOf('-')));
        Assert.True(p.objShowVipBtn.activeSelf && p.objVipTitle.activeSelf && p.objRewardLabel.activeSelf && p.objBuyBtn.activeSelf);
        Assert.False(p.objIosVideoBtn.activeSelf);

        UI.HidePanel(Detail.Name);
        Application.platform = RuntimePlatform.IPhonePlayer;
        // The static switch is reset in finally so that a failed show cannot leave it on for later
        // tests.
        AldeniaSDK.ValidateUI = true;
        try { UI.ShowPanel(Detail.Name); }
        finally { AldeniaSDK.ValidateUI = false; }
        Assert.True(p.objIosVideoBtn.activeSelf);
        Assert.False(p.objShowVipBtn.activeSelf || p.objVipTitle.activeSelf || p.objRewardLabel.activeSelf || p.objBuyBtn.activeSelf);
    }

    [Fact]
    public void FlushShowsTheLevelOrItsPushOffer()
    {
        Start();
        Levels.CurLevelID = 1;
        Records.UpdateMessage(100, 2, false, false);
        Detail p = Panel<Detail>(Detail.Name);
        // Set in advance so the assert at 252 shows Flush resizing the icon: 60 by 90 becomes 100
        // by 150, the same 2:3 ratio.
        p.levelTypeIcon.SetDimensions(60, 90);
        ShowLevel(1);
        // Showing twice and then expecting two children per grid at 253 checks that a refresh
        // replaces the reward entries rather than adding more.
        ShowLevel(1);
        Frames(1);

        // Level 1 has 2 of 3 stars, so the first two targets use the earned sprite and the third
        // does not; likewise the second reward's IsGet shows and the third's stays hidden.
        Assert.Equal(new[] { "guanqia_star1", "guanqia_star1", "guanqia_star2" }, Array.ConvertAll(p.starTargets, t => t.GetComponent<UISprite>().spriteName));
        Assert.Equal(new[] { "100金币 ", "5钻石 1复活币 " }, new[] { Label(p.starRewards[0], "RewardList"), Label(p.starRewards[2], "RewardList") });
        Assert.Equal(new[] { true, false }, new[] { p.starRewards[1].Find("IsGet").gameObject.activeSelf, p.starRewards[2].Find("IsGet").gameObject.activeSelf });
        Assert.Equal(new[] { "消灭所有怪兽", "第1关", "普通关", "VIP1", "level_type_0" }, new[] { p.targetLabel.text, p.levelName.text, p.typeLabel.text, p.vipLabel.text, p.levelTypeIcon.spriteName });
        Assert.Equal(new[] { 100, 150 }, new[] { p.levelTypeIcon.width, p.levelTypeIcon.height });
        Assert.Equal(new[] { 2, 2 }, new[] { p.probablyRewardGrid.childCount, p.vipRewardGrid.childCount });
        // The second entry of each grid sits at x = 200, so the grids lay out their children.
        Assert.Equal(new[] { 200f, 200f }, new[] { p.probablyRewardGrid.GetChild(1).localPosition.x, p.vipRewardGrid.GetChild(1).localPosition.x });
        Assert.Equal(new[] { "item_1", "2" }, new[] { p.probablyRewardGrid.GetChild(1).GetComponent<UISprite>().spriteName, Label(p.vipRewardGrid.GetChild(1), "Count") });
        Assert.True(p.spfinger.activeSelf && p.InformationPanel.activeSelf);
        Assert.False(p.pushPanel.gameObject.activeSelf);

        Add(LevelOpen, 3);
        // Level 3 has a push offer, so Flush hides the finger and information panel and shows the
        // push panel with its card.
        ShowLevel(3);
        Assert.False(p.spfinger.activeSelf || p.InformationPanel.activeSelf);
        Assert.True(p.pushPanel.gameObject.activeSelf);
        Assert.NotNull(p.pushPanel.cardPos.GetComponentInChildren<PushCardUI>());
        Assert.Equal("降低本关难度", p.pushPanel.PushDesLabel.text);

        Add(Coin, 1000);
        // With 1000 coins added, the difficulty offer is paid in coins, and the third ShowLevel
        // goes back to the plain information view.
        p.pushPanel.OnPushBuyClick();   // a bought difficulty is not offered again
        ShowLevel(3);
        Assert.True(p.InformationPanel.activeSelf && !p.pushPanel.gameObject.activeSelf);
    }

    [Fact]
    public void BadgeVipButtonVideoAndClose()
    {
        Start();
        Detail p = ShowLevel(1);
        Assert.False(p.upgradeCountObj.activeSelf);
        Add(Coin, 400);
        // With 400 coins the badge counts 5 possible upgrades. One property upgrade lowers it to
        // 4, and a level-up announced by the dispatched event lowers it to 3.
        Assert.Equal("5", p.upgradeLabel.text);
        RolePropertyManager.instance.UpgradeProperty(100, 0, PayPos.ModelLevelInfor);
        Assert.Equal("4", p.upgradeLabel.text);
        RolePropertyManager.instance.GetRoleProperty(100).LevelUp(1);
        GameEventDispatcher.dispatcherEvent("RolePropertyUpgradeEvent", new UI_RolePropertyUpgradeEvent(1));
        Assert.Equal("3", p.upgradeLabel.text);
        UI.HidePanel(Detail.Name);
        Add(Coin, 1000);
        // While the panel is hidden, adding coins leaves the badge at 3.
        Assert.Equal("3", p.upgradeLabel.text);
        UI.ShowPanel(Detail.Name);

        // The scale is zeroed so that the VIP click can be seen stopping the tween and restoring
        // full scale.
        p.tweenScale.transform.localScale = Vector3.zero;
        p.OnClickShowVIPButton();
        Assert.False(p.tweenScale.enabled);
        Assert.Equal(Vector3.one, p.tweenScale.transform.localScale);
        Assert.True(UI.GetPanel(UI_VIPShowPanel.Name).activeSelf);

        int coins = Count(Coin), diamonds = Count(Diamond);
        p.OnClickIosVideoBtn();
        // The video click alone grants nothing; the reward of 100 coins and 2 diamonds arrives
        // only when the video finish callback reports true.
        Assert.Equal(coins, Count(Coin));
        IOSSDKManager.instance.onVideoFinished(true);
        Assert.Equal(new[] { coins + 100, diamonds + 2 }, new[] { Count(Coin), Count(Diamond) });

        p.SendMessage("OnClose");
        Assert.False(p.gameObject.activeSelf);
    }
}

public class LevelPushTests : LevelTest
{
    UI_CommonPushPanel p;
    PetModelManager models;

    /// <summary>
    /// Every push test starts here: the start scene, role-weapon and pet-model managers, saved game
    /// data, spine and pet prefabs, and any owned item IDs, each added once. Then the panel is
    /// filled and initialised for the level-info pay position.
    /// </summary>
    void Push(params int[] owned)
    {
        Start();
        Make("RoleWeapons", typeof(RoleWeaponManager));
        models = Make("PetModels", typeof(PetModelManager)).GetComponent<PetModelManager>();
        models.isLoadLocal = true;
        models.m_PetModels = new GameObject[0];
        Frames(1);
        DataController.instance.SaveGameData(100);
        models.m_PetSpines[0] = Make("pet2", typeof(Spine.SkeletonAnimation));
        models.m_PetSpines[1] = Make("pet3", typeof(Spine.SkeletonAnimation));
        models.gamePetPrefabs[0] = Make("Pet_Game", typeof(PetModelCtrl));
        foreach (int id in owned) Add(id, 1);
        p = Fill(Make("Panels").AddComponent<UI_CommonPushPanel>());
        // Fill gives the panel's own priceNum and priceIcon separate widgets from the ones inside
        // pushPrce. Pointing them at pushPrce's widgets makes the price the tests read the one the
        // price block shows.
        p.priceNum = p.pushPrce.priceNum;
        p.priceIcon = p.pushPrce.priceIcon;
        p.Init(PayPos.ModelLevelInfor);
    }

    void Show(PushType type, int id, int priceId = 0)
    {
        p.pushMessage = new PushMessage { pushType = type, itemIdOrDegree = id, priceId = priceId, positionDes = "des" };
        p.ShowPushItemUI();
    }

    // Shows and buys each (type, id) in turn.
    void Buy(params object[] offers)
    {
        for (int i = 0; i < offers.Length; i += 2)
        {
            Show((PushType)offers[i], (int)offers[i + 1]);
            p.OnPushBuyClick();
        }
    }

    static void Level(int id, int level) { ItemManager.instance.UpgradeItemTo(id, level); }

    string[] Texts() { return new[] { p.btnLabel.text, p.priceNum.text, p.PushDesLabel.text }; }
    string[] Quality() { return new[] { p.nowQuality.spriteName, p.nextQuality.spriteName, p.btnLabel.text }; }

    [Fact]
    public void EachOfferShowsItsModelPriceAndButton()
    {
        Push();
        Show(buyRole, 101);
        Assert.NotNull(p.rolePos.GetComponentInChildren<UIAnimatorControl>());
        Assert.Equal(new[] { "领取", "100", "des", "item_1" }, new[] { p.btnLabel.text, p.priceNum.text, p.PushDesLabel.text, p.priceIcon.spriteName });
        Show(upgradeRole, 100);
        Assert.True(p.upgradeRoleTipLabel.activeSelf);
        Assert.Equal("一键满级", p.btnLabel.text);
        Show(upgradeEquipment, 850);
        Assert.Equal("威力+10%", p.upgradeEquipLabel.text);
        Frames(1);
        // After the equipment offer, the earlier role model is gone from rolePos and one card
        // remains.
        Assert.Equal(new[] { 0, 1 }, new[] { p.rolePos.childCount, p.cardPos.childCount });
        Level(300, 5);
        Show(upgradeWeapon, 300);
        Assert.NotNull(p.weaponPos.GetComponentInChildren<WeaponDriver>());
        // Weapon 300 at level 5 shows the current and next quality sprites, and at level 6 (390)
        // both move up one step.
        Assert.Equal(new[] { "pt_bji", "pt_aji", "一键进化" }, Quality());
        Show(buyPet, 32);
        Assert.Equal("daiji", p.spritePetPos.GetComponentInChildren<Spine.SkeletonAnimation>().AnimationName);
        Assert.True(p.buyButton.activeSelf && p.pushPrce.gameObject.activeSelf);
        Show(upgradePet, 31);
        Assert.Equal(1, p.petPos.childCount);
        Assert.Equal("一键进化", p.btnLabel.text);
        Show(vipUpgrade, (int)VIP);
        Assert.NotNull(p.cardPos.GetComponentInChildren<PushCardUI>());
        Assert.False(p.pushPrce.gameObject.activeSelf);
        Show(roleProperty, 1);
        Assert.Equal(new[] { "升级属性", "200", "des", "item_2" }, new[] { p.btnLabel.text, p.priceNum.text, p.PushDesLabel.text, p.priceIcon.spriteName });
        Assert.Equal(1, p.cardPos.GetComponentInChildren<RolePropertyPrefab>().propertyId);
        Assert.Equal(1, p.rolePos.childCount);
        Show(buyRoleWeapon, 301);
        Assert.Equal("weapon_301", p.roleWeaponPos.GetChild(0).name);
        Assert.Equal(new[] { "领取", "6元", "des" }, Texts());
        Show(upgradeRoleWeapon, 300);
        Assert.Equal(new[] { "pt_bji", "pt_aji", "一键进化" }, Quality());
        Level(300, 6);
        Show(upgradeRoleWeapon, 300);
        Assert.Equal(new[] { "pt_aji", "pt_sji", "一键进化" }, Quality());

        // The switch is cleared in finally because it is static and changes the pet and role
        // offers' button and price texts.
        AldeniaSDK.ValidateUI = true;
        try
        {
            Show(upgradePet, 31);
            Assert.Equal(new[] { "10元购买", "10元", "一键进化" }, Texts());
            Assert.False(p.buyButton.activeSelf || p.PushDesLabel.gameObject.activeSelf);
            Show(upgradeRole, 100);
            Assert.Equal(new[] { "购买", "100", "des" }, Texts());
        }
        finally { AldeniaSDK.ValidateUI = false; }
    }

    [Fact]
    public void MaxLevelsAndOwnedItemsHideTheBuyButton()
    {
        Push(301, 32);
        Level(100, 5);
        Level(850, 4);
        Show(upgradeEquipment, 850);
        Assert.True(p.buyButton.activeSelf);
        Level(300, 11);
        // Equipment 850 is set back to level 5 before every offer is shown. Passing the offer type
        // as the assert message names whichever case fails.
        foreach (var h in new[] { (upgradeRole, 100), (upgradeWeapon, 300), (upgradeRoleWeapon, 300), (buyRoleWeapon, 301), (buyPet, 32), (upgradeEquipment, 850) })
        {
            Level(850, 5);
            Show(h.Item1, h.Item2);
            Assert.False(p.buyButton.activeSelf, h.Item1.ToString());
        }
        Assert.False(p.upgradeEquipLabel.gameObject.activeSelf || p.weaponQuality.activeSelf);
    }

    [Fact]
    public void EachOfferIsBoughtWhereTheCodeSendsIt()
    {
        Push();
        int billed = 0;
        // Counts payment results: the three offers bought without currency reach the payment
        // manager three times. Of them only the pet evolution is delivered.
        PaymentManager.instance.onPayResult += (request, result, charge, paid) => billed++;
        Buy(buyRoleWeapon, 301, buyRole, 101, upgradePet, 31);
        Func<int, Item> I = ItemManager.instance.GetItem;
        Assert.Equal(new[] { 0, 0, 1, 3 }, new[] { I(301).Count, I(101).Count, PetManager.SharedPetManager().GetPetAttribute(31).m_EvoLevel, billed });

        Add(Diamond, 990);
        Add(Coin, 200);
        Buy(buyRole, 101, buyEquipment, 851, upgradeRole, 100, upgradeEquipment, 851,
            upgradeWeapon, 300, upgradeRoleWeapon, 301, vipUpgrade, 12, roleProperty, 0);
        Assert.True(UI.GetPanel("PushOneKeyPanel").activeSelf);
        // With 990 diamonds and 200 coins added, the eight offers leave 300 diamonds. They grant
        // role 101 and both equipment items, and raise the role, equipment, weapons and VIP level
        // to the values checked at 438.
        Assert.Equal(new[] { 1, 1, 1, 300 }, new[] { I(101).Count, I(851).Count, I(850).Count, Count(Diamond) });
        Assert.Equal(new[] { 5, 5, 6, 6, 1 }, new[] { I(100).Level, I(851).Level, I(300).Level, I(301).Level, VipManager.instance.getVipLevel() });
        Assert.Equal(5000, PlayerUtils.GetInt("RoleFightValue100"));
        Assert.Equal(10f, RolePropertyManager.instance.GetRoleProperty(100).GetPropertyAdd(0));
        Assert.Equal("攻击增加了10", Tip());

        Level(301, 11);
        Level((int)VIP, 3);
        Buy(upgradeRole, 100, upgradeEquipment, 851, upgradeRoleWeapon, 301, vipUpgrade, 12);
        // Each of the four upgrades shown after its item is at the top level (role 100, equipment
        // 851, weapon 301, VIP at 3) raises the same max-level tip, four in all.
        Assert.Equal(4, UI.alertTips.FindAll(t => t == "已满级").Count);
    }

    [Fact]
    public void DifficultySpendsCoinsOrBuysTheShortfallAndTriesAgain()
    {
        Push();
        int coins = Count(Coin);
        Show(levelDgeree, 3, 500);
        // Without 500 coins the first click buys nothing and the button stays. With paid-for-test
        // on, the retry unlocks the difficulty without spending coins and saves ModelLevelDegree3
        // as 1.
        p.OnPushBuyClick();
        Assert.True(p.buyButton.activeSelf);
        PaymentSdk.SetPaidForTest(true);
        try { p.OnPushBuyClick(); }
        finally { PaymentSdk.SetPaidForTest(false); }
        Assert.Equal(coins, Count(Coin));
        Assert.False(p.buyButton.activeSelf);
        PushCardUI card = p.cardPos.GetComponentInChildren<PushCardUI>();
        Assert.True(card.isGet.activeSelf && card.cardBuy.activeSelf);
        Assert.Equal(new[] { "关卡难度已降低" }, UI.alertTips.ToArray());
        Assert.Equal(1, PlayerUtils.GetInt("ModelLevelDegree3"));
    }

    [Fact]
    public void APaidOneKeyEvolutionToTheTopIsKeptAndEndsTheOffer()
    {
        Push();
        // Starting the pet at evolution level 4 means one paid evolution reaches 5, which is saved
        // and removes the buy button.
        PetManager.SharedPetManager().GetPetAttribute(31).m_EvoLevel = 4;
        Show(upgradePet, 31);
        PaymentSdk.SetPaidForTest(true);
        try { p.OnPushBuyClick(); }
        finally { PaymentSdk.SetPaidForTest(false); }
        Assert.Equal(5, PlayerUtils.GetInt("PetAttribute.m_EvoLevel31"));
        Assert.False(p.buyButton.activeSelf);
    }

    [Fact]
    public void EventsRefreshThePanelOnlyWhileItIsActive()
    {
        Push();
        Show(upgradeRole, 100);
        Level(100, 3);
        Assert.True(p.buyButton.activeSelf);
        Level(100, 5);
        Assert.False(p.buyButton.activeSelf || p.upgradeRoleTipLabel.activeSelf);
        // While the panel is inactive the role level changes, an item arrives and a pet event is
        // dispatched. The two tips still appear in the tip list.
        p.gameObject.SetActive(false);
        Level(100, 4);
        Add(100, 1);
        GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", new PetUpgradeChangeEvent("31"));
        p.gameObject.SetActive(true);
        Assert.Equal(new[] { "奥特曼1变得更强大了", "奥特曼1变得更强大了" }, UI.alertTips.ToArray());

        Show(buyRoleWeapon, 302);
        // Adding pet 32 does not change the weapon offer; only receiving weapon 302 hides its buy
        // button.
        Add(32, 1);   // a pet gained beside a non-pet offer
        Add(302, 1);
        Assert.False(p.buyButton.activeSelf);
        Assert.Equal("恭喜你获得武器3", Tip());
        GameEventDispatcher.dispatcherEvent("PetUpgradeChangeEventTag", new PetUpgradeChangeEvent("31"));
        Assert.Equal("领取", p.btnLabel.text);

        Show(vipUpgrade, (int)VIP);
        // A level-difficulty event keeps the VIP offer buyable. Raising VIP to level 3 marks the
        // card as got and hides the button.
        GameEventDispatcher.dispatcherEvent("UI_LevelDegreeBuyEvent", new UI_LevelDegreeBuyEvent(12));
        Assert.True(p.buyButton.activeSelf);
        VipManager.instance.VipLevelUpToLevel(3);
        PushCardUI card = p.cardPos.GetComponentInChildren<PushCardUI>();
        Assert.True(card.isGet.activeSelf && card.cardBuy.activeSelf);
        Assert.False(p.buyButton.activeSelf);

        Show(roleProperty, 2);
        Add(Coin, 200);
        RolePropertyManager.instance.UpgradeProperty(100, 2, PayPos.ModelLevelInfor);
        Assert.Equal("暴击伤害增加了160%", Tip());
        // After one upgrade of property 2 the offer's price moves from 200 to 400, and an effect
        // object is spawned under rolePos.
        Assert.Equal("400", p.priceNum.text);
        Assert.NotNull(p.rolePos.Find("RolePropertyEffect(Clone)"));
    }

    [Fact]
    public void DownLoadPetNeedsAConnectionAndFallsBackToTheDownloadPanel()
    {
        // The bundle file is written under a "236" folder in the web root taken from
        // UNITY_WWW_ROOT, or in the test output's www folder when that variable is unset.
        string root = Path.Combine(Environment.GetEnvironmentVariable("UNITY_WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www"), "236");
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(root).FullName, "pet3_1.unity3d"), "bundle");
        Push();
        // Clearing model slot 2 makes pet 33 need a download rather than a local model.
        models.m_PetGameModels[2] = null;
        Show(buyPet, 33);
        PaymentManager.instance.paymentSdk.isHaveInternet = false;
        p.DownLoadPet();
        Assert.Equal(new[] { "网络未连接" }, UI.alertTips.ToArray());

        PaymentManager.instance.paymentSdk.isHaveInternet = true;
        // Two download calls in a row still leave the download panel open. After the frames the
        // model for pet 33 is loaded and the panel closes.
        p.DownLoadPet();
        p.DownLoadPet();
        Assert.True(UI.GetPanel(DownloadPetUI.Name).activeSelf);
        Frames(3);
        Assert.True(models.IsLoadPetModel(33));
        Assert.False(UI.GetPanel(DownloadPetUI.Name).activeSelf);
    }
}
