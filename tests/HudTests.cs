/*
 * Drives the run panel GameRunUI through the game's own managers and checks what it shows. HudTest
 * builds the start and game scenes, lets two frames pass and only then captures console output.
 * Open writes the run's game data, hangs GameRunUI on an inactive GameRunPanel, fills each empty
 * widget field with generated objects, turns tweens off, shows the panel and runs a frame. Tests
 * then call the panel or LTUIInterface, send events and step frames, reading results through the
 * helpers, and Dispose resets shared statics before failing any test that logged an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The run panel (GameRunUI) as a level shows it: the start scene, the game scene's managers and the
// panel under the UI root with an object for each widget field. Debug output is kept in Log.
public abstract class HudTest : GameTest, IDisposable
{
    /// <summary>
    /// Captured when the type is first used, before any test redirects the console, so Dispose can
    /// restore the real output.
    /// </summary>
    static readonly TextWriter stdout = Console.Out;
    /// <summary>
    /// Extra components put on the objects Fill makes for these field names, ahead of the field's
    /// own type; CoinNumPrefab, for one, gets a UILabel and a CostCoinNum.
    /// </summary>
    static readonly Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>
    {
        ["killSpritePrefab"] = new[] { typeof(UISprite) }, ["comboRewardPrefab"] = new[] { typeof(UISprite) }, ["bulletDemage"] = new[] { typeof(UILabel) },
        ["CoinNumPrefab"] = new[] { typeof(UILabel), typeof(CostCoinNum) }, ["coinChangeLabel"] = new[] { typeof(UILabel) },
        ["monsterPropPrefab"] = new[] { typeof(UISprite), typeof(MonsterRewardItem) }, ["blankAnima"] = new[] { typeof(UISprite) }, ["waterAnima"] = new[] { typeof(UISprite) },
    };
    readonly StringWriter log = new StringWriter();
    protected GameRunUI ui;
    protected LTUIInterface lt;

    /// <summary>
    /// xUnit uses this constructor, so every test class below starts with the game scene built.
    /// </summary>
    protected HudTest() : this(true) { }

    // Without the game scene a test makes the start scene itself, then calls Begin.
    protected HudTest(bool game)
    {
        // Set before the early return so every test starts at normal speed, whatever an earlier
        // one left.
        Time.timeScale = 1;
        if (!game) return;
        MakeStartScene();
        MakeGame();
        // The two frames run before Begin captures the console, so start-up output stays out of
        // Log.
        Frames(2);
        Begin();
    }

    protected void MakeGame()
    {
        GameObject game = Make("Game", typeof(Camera), typeof(RoleWeaponManager), typeof(MonsterTypeManager), typeof(ItemDropMgr), typeof(PetModelManager));
        // The first config's SliderSprite is what the contest tests expect on monsterFlag.
        game.GetComponent<MonsterTypeManager>().monsterConfigs = new[] { new MonsterModelConfig { SliderSprite = "fee" }, new MonsterModelConfig() };
        PetModelManager models = game.GetComponent<PetModelManager>();
        models.m_PetModels = new GameObject[0];
        models.isLoadLocal = true;
    }

    protected void Begin()
    {
        lt = LTUIInterface.instance;
        // From here Console output goes to log, which Log, Logged and the exception check read.
        Console.SetOut(log);
    }

    protected void Open(int task = -1, int channel = 1, GameModel model = GameModel.NormalType, int level = -1, int roleId = 100)
    {
        GameDataManager.setVal(G_DataType.ROLE, roleId);
        GameDataManager.setVal(G_DataType.CurrentTaskIndex, task);
        GameDataManager.setVal(G_DataType.CurrentChannel, channel);
        GameDataManager.CurrentGaming = true;
        ModelLevelManager.instance.CurLevelID = level;
        lt.gameModel = model;
        // The panel stays inactive while it is built; ShowPanel at the end activates it once every
        // field is set.
        GameObject panel = Child(UIManager.instance.transform, "GameRunPanel");
        panel.SetActive(false);
        ui = panel.AddComponent<GameRunUI>();
        // Set before Fill, which fills only null fields. These cooldowns give the tower icon fills
        // checked later.
        ui.TowerSkills = new TowerProperties { MissileCD = 4, MonsterMissileCD = 2, SuperBombCD = 5, SuperShieldCD = 6 };
        ui.waveWaitTime = new[] { 3, 5 };
        ui.killSpriteName = new[] { "kill1", "kill2" };
        // ui's own fields are filled first, then the guide object's and TowerSkills', all as
        // children of the panel.
        Fill(ui, ui.transform);
        Fill(ui.mGuidUI, ui.transform);
        Fill(ui.TowerSkills, ui.transform);
        // Hearts needs children heart1 to heart5 with sprites; they are found by name.
        for (int i = 1; i <= 5; i++)
            Child(ui.Hearts, "heart" + i).AddComponent<UISprite>();
        ui.towerAlertObj.AddComponent<TweenPosition>();
        ui.towerAlertObj.AddComponent<TweenPosition>();
        ui.coinBox.AddComponent<TweenPosition>();
        // Includes inactive objects; with every tween off, frames do not animate the widgets the
        // tests read.
        foreach (UITweener tween in ui.GetComponentsInChildren<UITweener>(true))
            tween.enabled = false;
        UIManager.instance.ShowPanel("GameRunPanel");
        Frames(1);
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    // Each empty widget field gets an object of its own (eight for an array).
    protected static void Fill(object target, Transform root)
    {
        // For each public field that is null and holds a GameObject, a Component other than
        // Camera, or an array of them, makes children named after the field, adds its prefab
        // components, then stores the object, its transform or a newly added component of the
        // field type. A null UILabel[] gets eight children each with a UILabel; a field already
        // set, or an int field, is left alone.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (f.GetValue(target) != null || t == typeof(Camera) || (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)))
                continue;
            // Eight elements for an array field, one otherwise; a single field takes element 0.
            Array array = Array.CreateInstance(t, f.FieldType.IsArray ? 8 : 1);
            for (int i = 0; i < array.Length; i++)
            {
                GameObject go = Child(root, f.Name);
                foreach (Type p in prefabs.GetValueOrDefault(f.Name, new Type[0])) go.AddComponent(p);
                array.SetValue(t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t), i);
            }
            f.SetValue(target, f.FieldType.IsArray ? array : array.GetValue(0));
        }
    }

    protected string Log { get { return log.ToString(); } }
    /// <summary>
    /// Counts whole trimmed lines equal to [Log] plus the text, so matches inside longer lines do
    /// not count, unlike Log.Contains.
    /// </summary>
    protected int Logged(string line) { return Log.Split('\n').Count(l => l.Trim() == "[Log] " + line); }
    protected bool Running { get { return lt.IsGameRunState(); } }
    protected static List<string> Played { get { return MusicManager.instance.played; } }
    protected void NoTutorials() { lt.IsTowerTutorial = false; lt.IsCallUltraTutorial = false; }
    protected static int Count(int itemId) { return ItemManager.instance.GetItem(itemId).Count; }
    protected static void Add(int itemId, int count) { ItemManager.instance.AddItem(itemId, count); }
    /// <summary>
    /// Shown only if the panel exists and is itself active.
    /// </summary>
    protected static bool Shown(string panel) { GameObject p = UIManager.instance.GetPanel(panel); return p != null && p.activeSelf; }
    protected static void Send(string name, GameEvent e) { GameEventDispatcher.dispatcherEvent(name, e); }
    protected string[] Hearts(int n) { return Enumerable.Range(1, n).Select(i => ui.Hearts.FindChild("heart" + i).GetComponent<UISprite>().spriteName).ToArray(); }
    protected static string[] Texts(params UILabel[] l) { return l.Select(x => x.text).ToArray(); }
    /// <summary>
    /// Rounded to three places so a fill of 5/6 compares equal to 0.833.
    /// </summary>
    protected static float[] Fills(params UISprite[] s) { return s.Select(x => (float)Math.Round(x.fillAmount, 3)).ToArray(); }
    protected static bool On(params GameObject[] g) { return g.All(x => x.activeSelf); }
    protected static bool Off(params GameObject[] g) { return g.All(x => !x.activeSelf); }

    protected virtual void Close() { }

    /// <summary>
    /// HudTest lists IDisposable again, so xUnit calls this explicit method rather than GameTest's
    /// Dispose, which it runs itself below.
    /// </summary>
    void IDisposable.Dispose()
    {
        // Subclass hook, console restore, static resets, then object teardown; the exception check
        // comes last so a failing check still leaves the statics reset.
        Close();
        Console.SetOut(stdout);
        GameDataManager.CurrentGaming = false;
        GameRunUI.gameIsPause = false;
        Time.timeScale = 1;
        Input.touchCount = 0;
        PaymentSdk.SetPaidForTest(false);
        Dispose();
        // Any [Exception] line written during the test fails it, even when every assert passed.
        Assert.DoesNotContain("[Exception]", Log);
    }
}

public class HudRunTests : HudTest
{
    [Fact]
    public void EnteringARunShowsTheRoleItemsAndSkillsAndStartHooksTheEvents()
    {
        // Role 101 at level 3 plus counts for the six item labels; the weapon icon is overridden
        // so its sprite name can be checked.
        ItemManager.instance.UpgradeItemTo(101, 3);
        Add(301, 1); Add(5, 2); Add(6, 1); Add(3, 5); Add(1300, 3); Add(1301, 4);
        RoleWeaponManager.instance.GetWeaponConfigById(301).RoleWeaponSkillIcon = "weapon_skill_301";
        Open(channel: 2, level: 2, roleId: 101);

        // Level 3 shows three of five hearts, the last with the other sprite.
        Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(i => ui.Hearts.FindChild("heart" + i).gameObject.activeSelf));
        Assert.Equal(new[] { "yx_xuetiaolanse", "yx_xuetiaolanse", "yx_xuetiaohuangse" }, Hearts(3));
        Assert.Equal(new[] { "2", "1", "5", "3", "3", "4" }, Texts(ui.magnetNum, ui.shieldNum, ui.superShieldNum, ui.missileNum, ui.monsterMissileNum, ui.superbombNum));
        Assert.Equal(new[] { "item_851", "pet_skill_1", "weapon_skill_301", "item_101" }, new[] { ui.equipSPrite, ui.petSprite, ui.WeaponSprite, ui.roleAvatar }.Select(s => s.spriteName));
        Assert.True(lt.IsRoleTakeWeapon);
        Assert.Equal("等级 0", ui.weaponLevel.text);
        Assert.Equal("00", ui.killMonsterLabel.text + ui.currentCoin.text);
        Assert.True(On(ui.normalSkill, ui.leftSkill) && Off(ui.towerSkill, ui.cross));
        Assert.Equal(new[] { PropType.Magnet, PropType.Shield }, PropManger.items.Select(p => p.type));

        // The magnet label follows item 5 while the panel lives; once its object is destroyed a
        // further add neither updates it nor logs an exception.
        Add(5, 1);
        Assert.Equal("3", ui.magnetNum.text);
        Object.DestroyImmediate(ui.gameObject);
        Add(5, 1);
        Assert.Equal("3", ui.magnetNum.text);
    }

    // The weapon is held when owned in a level of a type other than 6 and 9; channels 3 and 5 and
    // tasks 2 and 4 go by ownership alone.
    [Theory]
    [InlineData(2, 2, -1, true, true)]
    [InlineData(2, 7, -1, true, false)]
    [InlineData(1, -1, -1, true, false)]
    [InlineData(3, -1, -1, true, true)]
    [InlineData(1, -1, 4, true, true)]
    [InlineData(5, -1, -1, false, false)]
    public void EnteringARunTakesTheWeaponByOwnershipAndLevel(int channel, int level, int task, bool owned, bool taken)
    {
        // Item 300 is the weapon; the log names the action taken, and only channel 5 also opens
        // the endless panel.
        if (owned) Add(300, 1);
        Open(task: task, channel: channel, level: level);
        Assert.Equal(taken, lt.IsRoleTakeWeapon);
        Assert.Contains(taken ? "TakeWeapon" : "PutDownWeapon", Log);
        Assert.Equal(channel == 5, Shown(UIEndlessGamePanel.Name));
    }

    [Fact]
    public void HurtShowsTheLifeLeftAndARoleUpgradeRefillsTheHearts()
    {
        ItemManager.instance.UpgradeItemTo(100, 3);
        Open();
        // Role 100 at level 3 has three hearts, and a hurt of 1 empties two of them.
        lt.OnPlayerHurt(1);
        Assert.Equal(new[] { "yx_xuetiaolanse", "yx_xuetiaokongdi", "yx_xuetiaokongdi" }, Hearts(3));
        Assert.Contains("Hurt", Played);
        int children = ui.transform.childCount;
        // The boss attack adds one child to the panel, placed at CrawPosition.
        lt.PlayBossAttact();
        Assert.Equal(children + 1, ui.transform.childCount);
        Assert.Equal(ui.CrawPosition, ui.transform.GetChild(children).localPosition);

        // Upgrading another role changes nothing; upgrading the current role to 4 refills four
        // hearts and logs createRoadAndRole.
        ItemManager.instance.UpgradeItemTo(101, 5);
        Assert.DoesNotContain("createRoadAndRole", Log);
        ItemManager.instance.UpgradeItemTo(100, 4);
        Assert.Equal(new[] { "yx_xuetiaolanse", "yx_xuetiaolanse", "yx_xuetiaohuangse", "yx_xuetiaohuangse" }, Hearts(4));
        Assert.Contains("createRoadAndRole", Log);
    }
}

public class HudSkillTests : HudTest
{
    [Fact]
    public void SkillCooldownsFillDownToEmptyWhileTheGameRuns()
    {
        Add(850, 1); Add(300, 1); Add(5, 1);
        PlayerUtils.Save("RolePropertyLevel100_3", 5);
        Open();
        GameDataManager.setVal(G_DataType.CurrentPetId, 31);
        ui.UsePropSkill();
        ui.UsePetSkill();
        // The weapon skill used right after the pet skill is not carried out; after OnUseSkillEnd
        // and a one-second frame the second try goes through.
        ui.UseWeaponSkill();
        Assert.DoesNotContain("UseWeaponSkill", Log);
        lt.OnUseSkillEnd();
        Frames(1, 1f);
        ui.UseWeaponSkill();
        // UseProp arrives by SendMessage with the prop type; the magnet spends the one item 5.
        ui.SendMessage("UseProp", PropType.Magnet);
        Assert.Equal(0, Count(5));
        Assert.Contains("RoleSkill0", Played);
        Assert.Contains("UsePetSkill", Log);

        Frames(1, 5f);
        // Each fill is the share of its cooldown left after five more seconds.
        Assert.Equal(new[] { 0.8f, 0.8f, 0.833f, 0.6f }, Fills(ui.equipSkillCDIcon, ui.petSkillCdIcon, ui.WeaponSkillCDICon, ui.MagnetCDIcon));
        ui.SendMessage("UseProp", PropType.Magnet);
        // A press while the magnet cools does nothing, not even the diamond offer it opens when
        // there is none.
        Assert.False(Shown(BuyDiamondUI.Name));
        Frames(1, 30f);
        // Thirty more seconds end every cooldown.
        Assert.All(Fills(ui.equipSkillCDIcon, ui.petSkillCdIcon, ui.WeaponSkillCDICon, ui.MagnetCDIcon), f => Assert.True(f <= 0));
        Assert.False(PropManger.items[0].isCDing);
        ui.UsePropSkill();
        Frames(1);
        // Hiding the panel zeroes the equipment icon.
        UIManager.instance.HidePanel("GameRunPanel");
        Assert.Equal(0, ui.equipSkillCDIcon.fillAmount);
    }

    [Fact]
    public void PickedUpPetOrWeaponFreezesTheGameWithItsGuideUntilItsSkillIsUsed()
    {
        Add(300, 1);
        Open();
        GameDataManager.setVal(G_DataType.CurrentPetId, 31);
        // The pet pickup shows its guide and button, hides the weapon button and stops time until
        // the pet skill is used.
        Send("PickUpPetEvent", new PickUpPetEvent(0));
        Assert.True(On(ui.mGuidUI.pickUpGuides[0], ui.petSkillBtn) && Off(ui.WeaponSkllBtn));
        Assert.Equal(0, Time.timeScale);
        ui.UsePetSkill();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Off(ui.mGuidUI.pickUpGuides[0]) && On(ui.WeaponSkllBtn));
        lt.OnUseSkillEnd();
        Frames(1, 1f);
        // The weapon pickup shows the second guide; using the skill restores speed and takes the
        // weapon.
        Send("PickUpWeaponEvent", new GameEvent("PickUpWeaponEvent"));
        Assert.True(ui.mGuidUI.pickUpGuides[1].activeSelf);
        ui.UseWeaponSkill();
        Assert.True(Time.timeScale == 1 && lt.IsRoleTakeWeapon && Off(ui.mGuidUI.pickUpGuides[1]));
        Assert.Contains("UseWeaponSkill", Log);
    }

    [Fact]
    public void SkillButtonsFollowTheLevelAndTheTutorial()
    {
        // Level 7 hides all three buttons; at level 2 RefreshSkillBtn shows the prop and weapon
        // buttons and the pet model, not the pet button.
        Open(task: 0, channel: 2, level: 7);
        Assert.True(Off(ui.PropSkillBtn, ui.WeaponSkllBtn, ui.petSkillBtn));

        ModelLevelManager.instance.CurLevelID = 2;
        ui.RefreshSkillBtn();
        Assert.True(On(ui.PropSkillBtn, ui.WeaponSkllBtn, ui.petModelPos.gameObject) && Off(ui.petSkillBtn));

        // HideSkillBtn moves normalSkill to 170,0,0 and hides the pet model; HideAllSkillBtn hides
        // the three buttons.
        lt.HideSkillBtn();
        Assert.Equal(new Vector3(170, 0, 0), ui.normalSkill.transform.localPosition);
        Assert.False(ui.petModelPos.gameObject.activeSelf);
        lt.HideAllSkillBtn();
        Assert.True(Off(ui.PropSkillBtn, ui.WeaponSkllBtn, ui.petSkillBtn));
    }

    [Fact]
    public void SkillsWithoutTheirItemsOpenTheirOffersOrBuyTheProp()
    {
        Open();
        // No magnet and no diamonds opens the diamond shop; with 20 diamonds a press spends 10,
        // leaves 3 magnets and starts the cooldown.
        ui.SendMessage("UseProp", PropType.Magnet);
        Assert.True(Shown(BuyDiamondUI.Name));
        Add(1, 20);
        ui.SendMessage("UseProp", PropType.Magnet);
        Assert.Equal(new[] { 10, 3 }, new[] { Count(1), Count(5) });
        Assert.True(PropManger.items[0].isCDing);

        // Without items the prop and weapon skills open their shops and pause the run; an owned
        // pet that is not out only gets an alert tip.
        ui.UsePropSkill();
        Assert.True(Shown(EquipmentUI.Name) && !Running);
        lt.ResumeGame();
        ui.UseWeaponSkill();
        Assert.True(Shown(UIRoleWeaponPanel.Name) && !Running);
        lt.ResumeGame();
        Add(31, 1);
        ui.UsePetSkill();
        Assert.Contains("宠物出战后即可使用技能！", UIManager.instance.alertTips);
    }

    // The super shield without one: the dialog's yes spends the diamonds, or buys the shortfall
    // first (billing answers unpaid unless the test pays), then uses a shield.
    [Theory]
    [InlineData(30, false, 1, 10)]
    [InlineData(0, false, 0, 0)]
    [InlineData(0, true, 1, 0)]
    public void SuperShieldIsBoughtWithDiamondsOrTheShortfallThenUsed(int diamonds, bool paid, int shields, int diamondsLeft)
    {
        Open();
        NoTutorials();
        // Adds the difference so item 1 ends at exactly the row's count.
        Add(1, diamonds - Count(1));
        PaymentSdk.SetPaidForTest(paid);
        ui.UseSuperShield();
        Assert.False(Running);
        Assert.Equal("是否立即购买2个超级护盾?", NoticeUI.content);
        // Yes with 30 diamonds spends 20 on two shields and uses one at once, leaving 1 and 10;
        // unpaid with 0 nothing changes; paid with 0 the shortfall is bought and spent. The buy
        // count reaches 1 in every row.
        NoticeUI.callback(true);
        Assert.True(Running);
        Assert.Equal(new[] { shields, diamondsLeft, 1 }, new[] { Count(3), Count(1), lt.TowerPropBuyCount });
        Assert.Equal(shields == 1, Played.Contains("UseShield"));
    }
}

public class HudTowerSkillTests : HudTest
{
    [Fact]
    public void MissileIsAimedAndReleasedAndBombsAndShieldsCoolDown()
    {
        Add(1300, 1); Add(1301, 1); Add(3, 1);
        Open();
        NoTutorials();
        // In these tests a screen point maps to a panel position by subtracting 360,640: 460,740
        // becomes 100,100.
        Input.mousePosition = new Vector3(460, 740, 0);
        ui.UseMissileClick();
        Frames(1);
        Assert.Equal(new Vector3(100, 100, 0), ui.missileArea.transform.localPosition);
        // Pressing takes the missile out of stock at once: item 1300 reads 0 and the cost record
        // 1.
        Assert.Equal(new[] { 0, 1 }, new[] { Count(1300), GameDataManager.getCostItems()[1300].Count });
        Assert.Equal("0", ui.missileNum.text);
        ui.UseMissileRelease();
        Assert.False(ui.missileArea.activeSelf);
        Assert.Contains("UseMissile (460.0, 740.0, 0.0)", Log);
        Assert.Contains("SetFortShoot True", Log);
        ui.UseSuperBomp();
        ui.UseSuperShield();
        ui.SendMessage("PlayMissileSound");
        Assert.Equal(new[] { "UseMagnet", "UseBomb", "UseShield", "MissileBoom" }, Played.Where(p => p.StartsWith("Use") || p == "MissileBoom"));
        Frames(1, 1f);
        // One second into the 4, 5 and 6 second cooldowns set in Open: 1 − 1/4 = 0.75, 1 − 1/5 =
        // 0.8, 1 − 1/6 ≈ 0.833.
        Assert.Equal(new[] { 0.75f, 0.8f, 0.833f }, Fills(ui.TowerSkills.MissileCdIcon, ui.TowerSkills.SuperBombCdIcon, ui.TowerSkills.SuperShieldCdIcon));

        // Still cooling after one second, a press does nothing; at four seconds, with no missile
        // left, the purchase dialog pauses the run until declined.
        ui.UseMissileClick();
        Assert.True(Running);
        Frames(1, 3f);
        ui.UseMissileClick();
        Assert.False(Running);
        Assert.Equal("是否立即购买4个导弹?", NoticeUI.content);
        NoticeUI.callback(false);
        Assert.True(Running);
    }

    [Fact]
    public void TutorialMissileIsFreeAndALeaveOutsideItsRectCancelsIt()
    {
        Open();
        // In the missile tutorial the press is free; a release outside missileRect cancels, one
        // inside fires and ends the tutorial.
        ui.mGuidUI.tutorialType = UITutorialType.missile;
        ui.mGuidUI.missileRect = new Rect(0.5f, 0.5f, 0.25f, 0.25f);
        ui.UseMissileClick();
        Input.mousePosition = new Vector3(100, 100, 0);
        ui.UseMissileRelease();
        Assert.DoesNotContain("UseMissile", Log);
        ui.UseMissileClick();
        Input.mousePosition = new Vector3(400, 500, 0);
        ui.UseMissileRelease();
        Assert.Contains("UseMissile", Log);
        Assert.Equal(UITutorialType.None, ui.mGuidUI.tutorialType);
        // The tower tutorial flags are still set, so the bomb is refused with an alert tip.
        ui.UseSuperBomp();
        Assert.Contains("引导结束后即可使用", UIManager.instance.alertTips);
    }
}

public class HudCoinTests : HudTest
{
    [Fact]
    public void CoinsAndKillsAreCountedAndAnimated()
    {
        Open();
        foreach (int money in new[] { 50, 40, 30 })
        {
            GameDataManager.setVal(G_DataType.currentMoney, money);
            Send("G_CollectionCoinEvent", new GameEvent("G_CollectionCoinEvent"));
        }
        // Three collection events leave the label at the last value, 30, and a single cost label.
        Assert.Equal("30", ui.currentCoin.text);
        Assert.Equal("-5", ui.costCoinContainer.GetComponentsInChildren<UILabel>().Single().text);
        ui.ShowCoinNumChange(5);
        Assert.Equal("+5", ui.coinParentPos.GetComponentInChildren<UILabel>().text);

        GameDataManager.setVal(G_DataType.KillMonsterCounter, 7);
        // A kill event shows one of killSpriteName and the counter; each combo kill adds to the
        // combo count.
        Send("KillMonsterEvent", new KillMosterEvent(false));
        Assert.Contains(ui.killPos.GetComponentInChildren<UISprite>().spriteName, ui.killSpriteName);
        Assert.Equal("7", ui.killMonsterLabel.text);
        ui.ShowTowerAlertLabel(1, 10, 2);
        for (int i = 0; i < 5; i++)
            Send("KillMonsterEvent", new KillMosterEvent(true));
        Assert.Equal("5", ui.comboLabel.content);
        Assert.Equal("txt_dashatesha1", ui.comboRewardPos.GetComponentInChildren<UISprite>().spriteName);
        // The combo stays up through 1.9 seconds and is gone by 2.1; the next combo kill counts
        // from 1.
        Frames(19, 0.1f);
        Assert.True(ui.comboObject.activeSelf);
        Frames(2, 0.1f);
        Assert.False(ui.comboObject.activeSelf);
        Send("KillMonsterEvent", new KillMosterEvent(true));
        Assert.Equal("1", ui.comboLabel.content);

        // Item 2 with 60, then 1.1 seconds later item 1502 with 5; only one monsterPropPrefab
        // clone exists, for 1502, at 460,640 mapped to 100,0.
        lt.ShowMonsterRewardAni(2, 60, new Vector3(360, 640, 0));
        Frames(1, 1.1f);
        lt.ShowMonsterRewardAni(1502, 5, new Vector3(460, 640, 0));
        MonsterRewardItem reward = ui.GetComponentsInChildren<MonsterRewardItem>(true).Single(r => r.name.StartsWith("monsterPropPrefab("));
        Assert.Equal(new[] { 1502, 5 }, new[] { reward.itemid, reward.count });
        Assert.Equal("item_1502", reward.GetComponent<UISprite>().spriteName);
        Assert.Equal(new Vector3(100, 0, 0), reward.transform.localPosition);
        Assert.True(Shown(MonsterCoinPanel.Name));
        Assert.Equal(new[] { "DropCoinLoud", "GetMonsterFee" }, Played.Where(p => p.Contains("Coin") || p.Contains("Fee")));

        // The true flag gives a red damage label.
        ui.ShowBulletDamage(120, new Vector3(360, 640, 0), true);
        UILabel damage = ui.GetComponentsInChildren<UILabel>().Last();
        Assert.Equal("120", damage.text);
        Assert.Equal(Color.red, damage.color);
    }

    [Fact]
    public void RandomMissionAwardsGiveABoxACoinBagOrAProp()
    {
        Open();
        // A box raises boxCount and the box and coin bag each give an alert tip; the prop gives
        // neither and logs no error.
        ui.ShowRandomMissionAward(RandomMissionType.TresureBox);
        ui.ShowRandomMissionAward(RandomMissionType.CoinBag);
        ui.ShowRandomMissionAward(RandomMissionType.PropItem);
        Frames(1);
        Assert.Equal(1, ItemDropMgr.instance.boxCount);
        Assert.Equal(new[] { "获得宝箱", "获得钱袋" }, UIManager.instance.alertTips);
        Assert.DoesNotContain("[Error]", Log);
        // Three underscore parts set the middle data type to the last number; two parts change
        // nothing.
        ui.PlayBingGanAni("1_" + (int)G_DataType.KillMonsterCounter + "_50");
        Assert.Equal(50, GameDataManager.getVali(G_DataType.KillMonsterCounter));
        ui.PlayBingGanAni("1_2");
        Assert.Equal(50, GameDataManager.getVali(G_DataType.KillMonsterCounter));
    }

    [Fact]
    public void TargetEnemyAndCrossFollowTheWorld()
    {
        Open();
        lt.SetIsShowEnemy(true);
        // Screen 460,740 maps to 100,100 and 260,540 to -100,-100; UpdateCross then swaps which of
        // loadSprite and crossSprite shows.
        lt.SetEnemyPosition(new Vector3(460, 740, 0), 30);
        Assert.True(On(ui.targetEnemy) && ui.targetEnemy.transform.localPosition == new Vector3(100, 100, 0));
        Assert.Equal("30米", ui.enenyDistance.text);
        lt.SetIsShowCross(true);
        lt.SetCrossPosition(new Vector3(260, 540, 0), true, false);
        Assert.True(On(ui.cross, ui.loadSprite.gameObject) && Off(ui.crossSprite));
        Assert.Equal(new Vector3(-100, -100, 0), ui.cross.transform.localPosition);
        lt.UpdateCross(false, false);
        Assert.True(On(ui.crossSprite) && Off(ui.loadSprite.gameObject));
    }
}

public class HudPauseTests : HudTest
{
    [Fact]
    public void PauseOpensThePausePanelButNotDuringATutorial()
    {
        Open();
        // With the tutorial panel shown OnPause does nothing; OnApplicationPause(false) then
        // pauses, opens PauseUI and sends one OnGamePause request.
        UIManager.instance.ShowPanel("TutorialPanel");
        ui.OnPause();
        Assert.True(Running);
        UIManager.instance.HidePanel("TutorialPanel");
        Assert.Empty(SDKManager.instance.sdkInstance.requests);
        ui.SendMessage("OnApplicationPause", false);
        Assert.False(Running);
        Assert.Equal(new[] { "OnGamePause" }, SDKManager.instance.sdkInstance.requests);
        Assert.True(Shown(PauseUI.Name));
    }

    [Fact]
    public void ResumeCountdownCountsThreeTwoOneThenResumes()
    {
        Add(850, 1);
        Open();
        // Chaining the scale tween's end to ShowPauseCountAni lets the countdown step; the prop
        // skill is refused during it.
        EventDelegate.Add(ui.numScale.onFinished, ui.ShowPauseCountAni);
        ui.OnPause();
        ui.ShowPauseTimeCount();
        ui.UsePropSkill();
        Assert.DoesNotContain("RoleSkill0", Played);
        List<string> shown = new List<string>();
        // Up to 50 frames of 0.1 seconds, recording each new label text until the run resumes.
        for (int i = 0; i < 50 && !Running; i++)
        {
            if (shown.LastOrDefault() != ui.pauseTimeLabel.text) shown.Add(ui.pauseTimeLabel.text);
            Frames(1, 0.1f);
        }
        Assert.Equal(new[] { "3", "2", "1", "开始!" }, shown);
        Assert.False(ui.pauseTimeObj.activeSelf);
        Assert.Equal(4, Played.Count(p => p == "PauseCount"));
    }

    [Fact]
    public void ResumeCountdownHidesItselfAfterThreeSecondsIfItStalls()
    {
        Open();
        // Without the chained tween the countdown stalls; it is still up at 2.9 seconds and hidden
        // by 3.1.
        ui.ShowPauseTimeCount();
        Frames(29, 0.1f);
        Assert.True(ui.pauseTimeObj.activeSelf);
        Frames(2, 0.1f);
        Assert.False(ui.pauseTimeObj.activeSelf);
    }

    [Fact]
    public void PushedPetShowsAndHidesOnItsTimersAndIsOfferedForSale()
    {
        Add(31, 1);
        // Task 6 with owned pet 31 puts a PetSpine model at scale 75; its animator is still off at
        // 7.8 seconds, petIn is set by 8.0 and cleared by 14.0.
        Open(task: 6, channel: 2, level: 2);
        Assert.Equal("PetSpine", ui.petModelPos.GetChild(0).name);
        Assert.Equal(new Vector3(75, 75, 75), ui.petModelPos.localScale);
        Frames(1, 7.8f);
        Assert.False(ui.pushPetAnimator.enabled);
        Frames(1, 0.2f);
        Assert.True(ui.pushPetAnimator.GetBool("petIn"));
        Frames(1, 6f);
        Assert.False(ui.pushPetAnimator.GetBool("petIn"));
        ui.ShowPushPetPanel();
        Assert.True(Shown(PushJDPanel.Name) && !Running);
    }
}

public class HudTowerTests : HudTest
{
    [Fact]
    public void WaveAlertsFillTheWaveBarAndTheTutorialTextFollowsTheWave()
    {
        Open(channel: 2, level: 10, model: GameModel.LevelModel);
        ui.ShowTowerSkillModel();
        Assert.True(On(ui.towerSkill, ui.towerSliderObj) && Off(ui.leftSkill));
        // Wave 2 of 3 shows 1/3 on label and slider; the guide text stays hidden through 4.8
        // seconds and is up by 5.1 with the bomb tutorial.
        ui.ShowTowerAlertLabel(2, 10, 3);
        Assert.Equal(new[] { "第2波敌人即将来临", "1/3" }, Texts(ui.towerAlertLabel, ui.waveLabel));
        Frames(48, 0.1f);
        Assert.False(ui.mGuidUI.rlContent.activeSelf);
        Assert.Equal(1f / 3, ui.towerSlider.value, 3);
        Frames(3, 0.1f);
        Assert.True(ui.mGuidUI.rlContent.activeSelf);
        Assert.Equal(UITutorialType.bomb, ui.mGuidUI.tutorialType);
        ui.ShowTowerAlertLabel(3, 10, 3);
        Assert.Equal("最后一波敌人即将来临", ui.towerAlertLabel.text);

        // Clicking the driver button hides it and logs CallWeapon.
        ui.ShowDriverButton();
        ui.OnDriverClick();
        Assert.False(ui.DriverButton.activeSelf);
        Assert.Contains("CallWeapon", Log);
    }

    [Fact]
    public void CallButtonsChooseAndCallAlliesAndThePet()
    {
        Add(32, 1);
        Open();
        NoTutorials();
        ui.ConfirmTowerSkillNormal();
        Assert.True(On(ui.callUltraBtn, ui.towerSkill));
        ui.ShowRightChoseUltraUI();
        Assert.True(Shown(UltramanChooseUI.Name) && !Running);
        UltramanChooseUI.Choose(101);                // locked: the locked view, closed without buying
        Assert.True(Shown(LockRoleViewUI.Name) && !Shown(UltramanChooseUI.Name));
        LockRoleViewUI.Hide();
        Assert.True(Running);
        ui.ShowRightChoseUltraUI();
        UltramanChooseUI.Choose(101);
        LockRoleViewUI.Buy();                        // unpaid
        Assert.True(Running && !Shown(LockRoleViewUI.Name) && Count(101) == 0);
        ui.ShowRightChoseUltraUI();
        UltramanChooseUI.Choose(101);
        // Paid, the buy grants role 101, resumes and calls it, logging CallNPCAutom 1 2; choosing
        // owned pet 32 on the left logs CallNPCAutom 0 2.
        PaymentSdk.SetPaidForTest(true);
        LockRoleViewUI.Buy();
        Assert.True(Running && Off(ui.rightCallSprite.gameObject) && Count(101) == 1);
        Assert.Contains("CallNPCAutom 1 2", Log);
        ui.ShowLeftChoseUltraUI();
        UltramanChooseUI.Choose(32);
        Assert.Contains("CallNPCAutom 0 2", Log);
        Assert.True(Running && Off(ui.leftCallSprite.gameObject));

        // An owned pet whose model is not here yet is downloaded first, then called.
        string server = Path.Combine(Environment.GetEnvironmentVariable("UNITY_WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www"), "236");
        // The file goes under the folder WWW reads; clearing model slot 2 makes calling pet 33
        // load pet3_1 first, pausing the run until the request completes within three frames.
        Directory.CreateDirectory(server);
        File.WriteAllText(Path.Combine(server, "pet3_1.unity3d"), "bundle");
        Add(33, 1);
        PetModelManager.SharedPetModelManager().m_PetGameModels[2] = null;
        ui.ShowLeftChoseUltraUI();
        ui.CallNpc(33, 0);
        Assert.False(Running);
        Frames(3);
        Assert.True(Running);
        Assert.Contains("CallNPCAutom 0 3", Log);
    }

    [Fact]
    public void CallTutorialPointsAtTheCallButtonThenTheChooser()
    {
        Open(task: 3, channel: 2, level: 10, model: GameModel.LevelModel);
        lt.IsTowerTutorial = false;
        // The call button and its guide show; the chooser moves the guide on, and a call ends the
        // tutorial and hides the text.
        lt.ShowCallNpcTutorial();
        Assert.True(ui.callUltraBtn.activeSelf);
        Assert.Equal(UITutorialType.callUltra, ui.mGuidUI.tutorialType);
        Assert.Contains("CallUltraGuid", Played);
        ui.ShowLeftChoseUltraUI();
        Assert.Equal(UITutorialType.slectRole, ui.mGuidUI.tutorialType);
        ui.CallNpc(102, 1);
        Assert.Contains("CallNPCAutom 1 3", Log);
        Assert.False(lt.IsCallUltraTutorial || ui.mGuidUI.rlContent.activeSelf);
    }
}

public class HudContestTests : HudTest
{
    [Fact]
    public void ContestShowsTheFeeAndGloryBarsAndCountsItsMinutes()
    {
        // 37 of item 1502 shows 37/100.
        Add(1502, 37);
        MonsterModelManager.instance.MonsterModelTime = 9;
        Open(model: GameModel.怪兽大乱斗);
        Assert.True(Off(ui.normalSkill, ui.leftSkill) && ui.monsterFlag.spriteName == "fee");
        ui.ShowTowerSkillModel();
        Assert.True(On(ui.monsterSkill, ui.monsterFeeObj, ui.gloryInfoObj) && Off(ui.Hearts.gameObject));
        Assert.Equal(new[] { "37/100", "1", "见习勇者" }, Texts(ui.monsterFeeLabel, ui.gloryLevelLabel, ui.gloryNameLabel));
        Assert.Contains("HundredCanCharge", Played);
        // A touch keeps the idle timer from firing; 61 one-second frames raise MonsterModelTime
        // from 9 to 10 and the glory level to 2.
        Input.touchCount = 1;
        Frames(61, 1f);
        Assert.Equal(0.37f, ui.monsterFeeSliser.value, 2);
        Assert.Equal(10, MonsterModelManager.instance.MonsterModelTime);
        Assert.Equal(new[] { "2", "初级勇者" }, Texts(ui.gloryLevelLabel, ui.gloryNameLabel));
    }

    [Fact]
    public void ContestCoinsAreBoughtAndTheCoinBoxCountsThemDown()
    {
        Add(2, 1234);
        Open(model: GameModel.怪兽大乱斗);
        ui.ShowTowerSkillModel();
        // The dialog pauses; yes resumes with currentMoney still at item 2's 1234.
        ui.BuyMonsterModelCoin();
        Assert.False(Running);
        Assert.Equal("是否立即购买60000金币?", NoticeUI.content);
        NoticeUI.callback(true);
        Assert.True(Running);
        Assert.Equal(1234, GameDataManager.getVali(G_DataType.currentMoney));

        // After the driver click and 7 seconds the coin label reads 0 and the first five rotating
        // digits target 4 down to 0.
        Input.touchCount = 1;
        ui.OnDriverClick();
        Frames(70, 0.1f);
        Assert.Equal("0", ui.currentCoin.text);
        Assert.Equal(new[] { 4, 3, 2, 1, 0 }, ui.rotateAnis.Take(5).Select(r => r.targetNum));
        Assert.Equal("本模式下，子弹消耗等于金币消耗", ui.monsterGuidLabel.text);
        Assert.Contains("MonsterCostCoin", Played);
        Assert.Equal(new Vector3(0, 550, 0), ui.coinBox.GetComponent<TweenPosition>().from);
    }

    [Fact]
    public void IdleContestWarnsAfterThirtySecondsAndLeavesAfterFortyFive()
    {
        Open(model: GameModel.怪兽大乱斗);
        // After 30 idle seconds the warning shows 14 seconds left; a touch hides it.
        Frames(30, 1f);
        Assert.True(ui.dontTouchTimeLabel.gameObject.activeSelf);
        Assert.Equal("[-][ff0000]14秒[-]内不发射子弹，自动返回到结算界面", ui.dontTouchTimeLabel.text);
        Input.touchCount = 1;
        Frames(1, 1f);
        Assert.False(ui.dontTouchTimeLabel.gameObject.activeSelf);
        Input.touchCount = 0;
        // 45 more idle seconds leave the panel up; the next second closes it and opens the result
        // panel.
        Frames(45, 1f);
        Assert.True(Shown("GameRunPanel"));
        Frames(1, 1f);
        Assert.False(Shown("GameRunPanel") || Running);
        Assert.True(Shown("MonsterModelResultPanel"));
    }

    [Fact]
    public void ContestCoinUseIsLoggedAndResetOnPause()
    {
        Open(model: GameModel.怪兽大乱斗);
        // Pausing reports the 30 coins through setConsumeDiamondNum and resets the tally to 0.
        lt.AddCoinUseInDaLuanDou(30);
        ui.OnPause();
        Assert.Contains(AndroidJavaClass.Calls, c => c.method == "setConsumeDiamondNum" && (int)c.args[0] == 30);
        Assert.Equal(0, ui.GetCoinUseInDaLuanDou());
    }

    [Fact]
    public void WeaponLevelIsShownAndUpgradedAndTheStoreOpensFromTheHud()
    {
        Add(300, 1);
        ItemManager.instance.UpgradeItemTo(300, 3);
        Open();
        Assert.Equal("等级 3", ui.weaponLevel.text);
        // At level 11 the label shows full level; an upgrade gets the tutorial alert until
        // NoTutorials, then WeaponUI opens and pauses and hiding it resumes.
        ItemManager.instance.UpgradeItemTo(300, 11);
        ui.UpdateWeaponLevel();
        Assert.Equal("已满级", ui.monsterWeaponLevel.text);
        ui.UpgradeWeapon();
        Assert.Contains("引导结束后即可使用", UIManager.instance.alertTips);
        NoTutorials();
        ItemManager.instance.UpgradeItemTo(300, 3);
        ui.UpgradeWeapon();
        Assert.True(Shown(WeaponUI.Name) && !Running && GameRunUI.gameIsPause);
        WeaponUI.Hide();
        Assert.True(!Shown(WeaponUI.Name) && Running && !GameRunUI.gameIsPause);
        Assert.Equal("等级 3", ui.weaponLevel.text);
        ui.ShowStoreUI();
        Assert.True(Shown("StorePanel") && !Running);
    }
}
