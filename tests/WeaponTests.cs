/*
 * Checks the role weapon manager and its configs against the shipped data. The tests cover
 * per-level cooldown, exp and price lookups with clamping, imbue levels held between one and five,
 * ownership that follows item counts, one-key upgrade gated on payment, model copying, and config
 * file writing. Each test gets its manager through Weapons. Level sets a weapon item's level in
 * the item manager, and the config and manager readers report the new level straight after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    /// <summary>
    /// Initializes pay config before creating the manager. It then asserts that the new component
    /// is the static instance, so calls through RoleWeaponManager.instance reach it.
    /// </summary>
    RoleWeaponManager Weapons()
    {
        PayConfigManager.Initialize();
        RoleWeaponManager mgr = Make("Managers", typeof(RoleWeaponManager)).GetComponent<RoleWeaponManager>();
        Assert.Same(mgr, RoleWeaponManager.instance);
        return mgr;
    }

    static void Level(int weaponId, int level) { ItemManager.instance.UpgradeItemTo(weaponId, level); }

    [Fact]
    public void WeaponConfigReadsCdExpAndPricesByLevelWithItsClamping()
    {
        RoleWeaponManager mgr = Weapons();
        // Id 299 has no config and returns null, while 301 resolves.
        Assert.Null(mgr.GetWeaponConfigById(299));
        RoleWeaponConfig config = mgr.GetWeaponConfigById(301);
        Assert.Equal("奥特曼2", config.GetRoleName());

        // The cooldown is 30 at the starting level and 26 at level 3, with the next level at 24.
        // At level 15 the current and next cooldowns are both 2 and the one-key price drops to 0,
        // which shows clamping at the top.
        Assert.Equal(30, config.GetCurLevelCD());
        Level(301, 3);
        Assert.Equal(26, config.GetCurLevelCD());
        Assert.Equal(24, config.GetNextLevelCD());
        Assert.Equal(3, config.GetExpOfLevel());
        Assert.Equal(10, config.GetOneKeyEvoPrice());
        Level(301, 8);
        Assert.Equal(12, config.GetOneKeyEvoPrice());
        Level(301, 15);
        Assert.Equal(2, config.GetCurLevelCD());
        Assert.Equal(2, config.GetNextLevelCD());
        Assert.Equal(4, config.GetExpOfLevel());
        Assert.Equal(0, config.GetOneKeyEvoPrice());

        // Level 1 prices in item 1 and level 5 in item 4. Level 20 reads item 15 with count 1.
        Assert.Equal(1, config.GetUpgradePrice(1).itemId);
        Assert.Equal(4, config.GetUpgradePrice(5).itemId);
        Assert.Equal(15, config.GetUpgradePrice(20).itemId);
        Assert.Equal(1, config.GetUpgradePrice(20).Count);
    }

    [Fact]
    public void BuffConfigReadsExpAndDamageByImbueLevelWithItsClamping()
    {
        // Both fields are comma-separated strings, and ParseData must run before the getters.
        // Levels 0 and 1 read the first entry, and level 9 clamps to the last.
        WeaponBuffConfig buff = new WeaponBuffConfig { ExpOfLevel = "5,6,7", Damage = "100,150,180" };
        buff.ParseData();
        Assert.Equal(new[] { 5, 5, 6, 7, 7 }, Array.ConvertAll(new[] { 0, 1, 2, 3, 9 }, buff.GetBuffExpOfLevel));
        Assert.Equal(new[] { 100, 100, 150, 180, 180 }, Array.ConvertAll(new[] { 0, 1, 2, 3, 9 }, buff.GetBuffDamage));
    }

    [Fact]
    public void ImbueStaysWithinOneToFiveAndReadsItsBuffByLevel()
    {
        RoleWeaponManager mgr = Weapons();
        // Weapon 302 starts at imbue level 1 with damage 200, and the next level gives 240.
        Assert.Equal(1, mgr.GetImbueLevel(302));
        Assert.Equal(200, mgr.GetCurBuffDamage(302));
        Assert.Equal(240, mgr.GetNextBuffDamage(302));
        Assert.Equal(1, mgr.GetBuffExp(302));
        mgr.SetImbueUpCount(302, 3);
        Assert.Equal(3, mgr.GetImbueUpCount(302));

        // Raising the level resets the up count to 0. The origin damage stays at the level 1
        // value, and weapon 303 is untouched, so imbue state is kept per weapon.
        mgr.AddImbueLevel(302);
        Assert.Equal(2, mgr.GetImbueLevel(302));
        Assert.Equal(240, mgr.GetCurBuffDamage(302));
        Assert.Equal(260, mgr.GetNextBuffDamage(302));
        Assert.Equal(200, mgr.GetOriginBuffDamage(302));
        Assert.Equal(2, mgr.GetBuffExp(302));
        Assert.Equal(0, mgr.GetImbueUpCount(302));
        Assert.Equal(1, mgr.GetImbueLevel(303));

        // Adding 10 clamps to level 5, where the current and next damage are both 300. Subtracting
        // 10 clamps back to 1.
        mgr.AddImbueLevel(302, 10);
        Assert.Equal(5, mgr.GetImbueLevel(302));
        Assert.Equal(300, mgr.GetCurBuffDamage(302));
        Assert.Equal(300, mgr.GetNextBuffDamage(302));
        Assert.Equal(4, mgr.GetBuffExp(302));
        mgr.AddImbueLevel(302, -10);
        Assert.Equal(1, mgr.GetImbueLevel(302));
        Assert.Equal(3, mgr.GetOneKeyImubePrice(302));
    }

    [Fact]
    public void OwnershipAndEvolutionFollowTheWeaponItems()
    {
        RoleWeaponManager mgr = Weapons();
        Assert.False(mgr.HasGotWeapon(300));
        // All seven weapons, 300 to 306, start locked. Adding items 300 to 305 leaves only 306
        // locked.
        Assert.Equal(7, mgr.GetLockedRoleWeaponId().Count);
        for (int id = 300; id < 306; id++)
            ItemManager.instance.AddItem(id, 1);
        Assert.True(mgr.HasGotWeapon(300));
        Assert.False(mgr.IsAllWeaponGot());
        Assert.Equal(new[] { 306 }, mgr.GetLockedRoleWeaponId());
        ItemManager.instance.AddItem(306, 1);
        Assert.True(mgr.IsAllWeaponGot());
        Assert.Empty(mgr.GetLockedRoleWeaponId());

        // The evolution target is 6 at the starting level, 11 at level 7, and 6 again at level 11.
        Assert.Equal(6, mgr.GetEvoTargetLevel(303));
        Level(303, 7);
        Assert.Equal(11, mgr.GetEvoTargetLevel(303));
        Level(303, 11);
        Assert.Equal(6, mgr.GetEvoTargetLevel(303));
        Assert.False(mgr.CurWeaponCanEvo(303));
        Assert.True(mgr.CurWeaponCanEvo(302));
        int role = GameDataManager.getCurrentRoleId();
        // The role is global state, so finally restores it. With no argument, the check uses the
        // current role: roles 103 and 102 answer like weapons 303 and 302.
        try
        {
            GameDataManager.setVal(G_DataType.ROLE, 103);
            Assert.False(mgr.CurWeaponCanEvo());
            GameDataManager.setVal(G_DataType.ROLE, 102);
            Assert.True(mgr.CurWeaponCanEvo());
        }
        finally
        {
            GameDataManager.setVal(G_DataType.ROLE, role);
        }

        // Counts are kept per weapon and level, and a level never set reads 0.
        mgr.SetUpgradeCountOfLevel(303, 2, 4);
        Assert.Equal(4, mgr.GetUpgradeCountOfLevel(303, 2));
        Assert.Equal(0, mgr.GetUpgradeCountOfLevel(303, 3));
    }

    [Fact]
    public void OneKeyUpgradeAsksForTheEvolutionAndUpgradesOnlyWhenPaid()
    {
        RoleWeaponManager mgr = Weapons();
        List<int> billed = new List<int>();
        // Records the charge id of every payment the manager requests.
        PaymentManager.instance.onPayResult = (code, result, chargeId, paid) => billed.Add(chargeId);
        Level(304, 2);
        // Without diamonds the level stays at 2 and charge 1 is requested.
        mgr.OneKeyUpgradeWeapon(304);
        Assert.Equal(2, ItemManager.instance.GetItem(304).Level);
        Assert.Equal(new[] { 1 }, billed);

        ItemManager.instance.AddItem(ItemID.Diamond, 150);
        // With 150 diamonds the weapon goes to level 6 and 100 diamonds are spent, leaving 50.
        mgr.OneKeyUpgradeWeapon(304);
        Assert.Equal(6, ItemManager.instance.GetItem(304).Level);
        Assert.Equal(50, ItemManager.instance.GetItem(ItemID.Diamond).Count);

        Level(304, 11);
        // At level 11 nothing changes, no diamonds are spent and no new charge is requested.
        mgr.OneKeyUpgradeWeapon(304);
        Assert.Equal(11, ItemManager.instance.GetItem(304).Level);
        Assert.Equal(50, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        Assert.Single(billed);
    }

    [Fact]
    public void GetWeaponModelByIdCopiesThePrefabOfTheClampedId()
    {
        RoleWeaponManager mgr = Weapons();
        Assert.Equal("Weapon_4", mgr.WeaponModels[3].name);
        // Each layer is set to its index, so a copy's layer shows which prefab it came from.
        for (int i = 0; i < mgr.WeaponModels.Length; i++)
            mgr.WeaponModels[i].layer = i;

        // Id 12 clamps to 300 at index 0, and 999 clamps to 306 at index 6. Names follow the
        // clamped id.
        GameObject[] models = { mgr.GetWeaponModelById(303), mgr.GetWeaponModelById(12), mgr.GetWeaponModelById(999) };
        Assert.Equal(new[] { "weapon_303", "weapon_300", "weapon_306" }, Array.ConvertAll(models, m => m.name));
        Assert.Equal(new[] { 3, 0, 6 }, Array.ConvertAll(models, m => m.layer));
        // The result is a new object, not the prefab, so the copies are destroyed afterwards.
        Assert.NotSame(mgr.WeaponModels[3], models[0]);
        foreach (GameObject model in models)
            UnityEngine.Object.DestroyImmediate(model);
    }

    [Fact]
    public void CreateConfigAndCreateBuffConfigWriteTheirConfigs()
    {
        RoleWeaponManager mgr = Weapons();
        string dir = InTempData(() => { mgr.CreateConfig(); mgr.CreateBuffConfig(); });

        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "WeaponBuffConfig.json")), File.ReadAllText(Path.Combine(dir, "Resources", "WeaponBuffConfig.json")));
        string shipped = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "RoleWeaponConfig.json"));
        // The weapon file matches the shipped one with every RoleID set to 0, and the loaded
        // config reflects that.
        Assert.Equal(Regex.Replace(shipped, "(\"RoleID\" +: )\\d+", "${1}0"), File.ReadAllText(Path.Combine(dir, "Resources", "RoleWeaponConfig.json")));
        Assert.Equal(0, mgr.GetWeaponConfigById(306).RoleID);
        Assert.Equal(30, mgr.GetWeaponConfigById(306).GetCurLevelCD());
    }
}
