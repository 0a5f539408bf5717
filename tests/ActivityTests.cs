/*
 * Tests the daily activity tally kept by ActiveValueManager. Configured sources add their points,
 * count toward completion and dispatch an ActiveValueChangeEvent, while the total and each count
 * read zero once their saved date string is not today. Chests open at their needed total until
 * claimed. Each test gets a fresh manager through Activity, on top of GameTest's wiped saves and
 * statics, and some tests age the saved date strings through PlayerUtils to act out another day.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ActivityTests : GameTest
{
    /// <summary>
    /// Adding the component runs its Awake; the Same assert fails the test at once if the singleton
    /// points at any other object.
    /// </summary>
    ActiveValueManager Activity()
    {
        ActiveValueManager mgr = Make("Managers", typeof(ActiveValueManager)).GetComponent<ActiveValueManager>();
        Assert.Same(mgr, ActiveValueManager.instance);
        return mgr;
    }

    /// <summary>
    /// Today shifted by the given days, in the current culture's short date format; tests write
    /// such strings into the saved date keys to age them.
    /// </summary>
    static string Day(int days) { return DateTime.Now.AddDays(days).ToShortDateString(); }

    [Fact]
    public void AddActivityValueAddsTheSourcePointsCountsTheActionAndTellsOfIt()
    {
        ActiveValueManager mgr = Activity();
        List<ActiveValueChangeEvent> told = new List<ActiveValueChangeEvent>();
        OnGameEvent listener = (sender, evt) => told.Add((ActiveValueChangeEvent)evt);
        GameEventDispatcher.addListener(ActiveValueChangeEvent.ACTIVEVALUE_CHANGE_EVENT_TAG, listener);
        try
        {
            // Source 3 is worth 13 points, and two adds do not complete it.
            mgr.AddActivityValue(ActiveValueSrcID.参与打怪兽活动一次);
            mgr.AddActivityValue(ActiveValueSrcID.参与打怪兽活动一次);
            Assert.False(mgr.IsCompleteActivity(ActiveValueSrcID.参与打怪兽活动一次));
            mgr.AddActivityValue(ActiveValueSrcID.每进行一局游戏);
            mgr.AddActivityValue(ActiveValueSrcID.参与打怪兽活动一次);

            // Three adds of source 3 and one of source 5: 13 × 3 + 15 = 54.
            Assert.Equal(13 * 3 + 15, mgr.ActiveValue);
            Assert.True(mgr.IsCompleteActivity(ActiveValueSrcID.参与打怪兽活动一次));
            // The int overload takes the source number; source 5, added once, is still incomplete.
            Assert.True(mgr.IsCompleteActivity(3));
            Assert.False(mgr.IsCompleteActivity(5));
            // One event per add, in call order, each giving its source and the points it added.
            Assert.Equal(new[] { 3, 3, 5, 3 }, told.ConvertAll(e => e.SrcId));
            Assert.Equal(new[] { 13, 13, 15, 13 }, told.ConvertAll(e => e.ChangeValue));
        }
        finally
        {
            GameEventDispatcher.removeListener(ActiveValueChangeEvent.ACTIVEVALUE_CHANGE_EVENT_TAG, listener);
        }
    }

    [Fact]
    public void ASourceMissingFromTheConfigAddsNothingTellsNothingAndNeverCompletes()
    {
        ActiveValueManager mgr = Activity();
        int told = 0;
        OnGameEvent listener = (sender, evt) => told++;
        GameEventDispatcher.addListener(ActiveValueChangeEvent.ACTIVEVALUE_CHANGE_EVENT_TAG, listener);
        try
        {
            // Source 9 has no config entry: no points, no event and no completion, even after two
            // adds.
            mgr.AddActivityValue((ActiveValueSrcID)9);
            mgr.AddActivityValue((ActiveValueSrcID)9);
            Assert.Equal(0, mgr.ActiveValue);
            Assert.Equal(0, told);
            Assert.False(mgr.IsCompleteActivity(9));
        }
        finally
        {
            GameEventDispatcher.removeListener(ActiveValueChangeEvent.ACTIVEVALUE_CHANGE_EVENT_TAG, listener);
        }
    }

    // A past day, and a day ahead of the clock (the clock set back), are not today.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TodaysTotalAndCountsReadZeroOnceTheirDateIsNotToday(bool ahead)
    {
        ActiveValueManager mgr = Activity();
        // Source 1 is worth 11, so two adds give 22.
        mgr.AddActivityValue(ActiveValueSrcID.每日首次登录);
        mgr.AddActivityValue(ActiveValueSrcID.每日首次登录);
        Assert.Equal(22, mgr.ActiveValue);
        Assert.True(mgr.IsCompleteActivity(ActiveValueSrcID.每日首次登录));

        // With ahead set, 31 December of next year is later than today on any run, as a clock
        // turned back would leave it.
        string stale = !ahead ? Day(-1) : new DateTime(DateTime.Now.Year + 1, 12, 31).ToShortDateString();
        // Both the total's date and source 1's count date are aged, and the manager reads zero
        // without being told.
        PlayerUtils.Save("RefreshActiveValueTime", stale);
        PlayerUtils.Save("RefreshActOfSrc_1", stale);
        Assert.Equal(0, mgr.ActiveValue);
        Assert.False(mgr.IsCompleteActivity(ActiveValueSrcID.每日首次登录));

        // After the reset an add starts from zero: 11 points and a count of 1 under the key built
        // from the enum name, which already completes source 1.
        mgr.AddActivityValue(ActiveValueSrcID.每日首次登录);
        Assert.Equal(11, mgr.ActiveValue);
        Assert.Equal(1, PlayerUtils.GetInt("ActiveValueCompleteSrc__" + ActiveValueSrcID.每日首次登录));
        Assert.True(mgr.IsCompleteActivity(1));
    }

    [Fact]
    public void ChestsAreOfferedAtTheirNeedUntilClaimedAndTheirRewardsParse()
    {
        ActiveValueManager mgr = Activity();
        // Chests need 100, 200, 300 and 400 points; at 0 none is offered, at 200 the first two
        // are.
        Assert.Empty(mgr.GetAvailableChestIds());
        mgr.ActiveValue = 200;
        Assert.Equal(new[] { 1, 2 }, mgr.GetAvailableChestIds());

        // A claimed chest drops out of the list; raising the total to 400 then offers 2, 3 and 4.
        mgr.SetChestStatus(1);
        Assert.True(mgr.HasGotChest(1));
        Assert.False(mgr.HasGotChest(2));
        Assert.Equal(new[] { 2 }, mgr.GetAvailableChestIds());
        mgr.ActiveValue = 400;
        Assert.Equal(new[] { 2, 3, 4 }, mgr.GetAvailableChestIds());

        // Aging only the total's date makes it read 0, so no chest is offered, while chest 1 stays
        // claimed.
        PlayerUtils.Save("RefreshActiveValueTime", Day(-1));
        Assert.Empty(mgr.GetAvailableChestIds());
        Assert.True(mgr.HasGotChest(1));

        Assert.Null(mgr.GetPtRewradConfig(9));
        ActiveValueRewardConfig chest = mgr.GetPtRewradConfig(3);
        Assert.Equal(300, chest.NeedValue);
        // Chest 3's rewards parse into items 1 and 2 with counts 10 and 100; parsing grants
        // nothing, as item 2 stays at 0.
        List<Item> rewards = chest.GetParticipateRewards();
        Assert.Equal(new[] { 1, 2 }, rewards.ConvertAll(i => i.itemId));
        Assert.Equal(new[] { 10, 100 }, rewards.ConvertAll(i => i.Count));
        Assert.Equal("金币", rewards[1].name);
        Assert.Equal(0, ItemManager.instance.GetItem(2).Count);
    }

    [Fact]
    public void FirstEnterTodayFollowsLastEnterDateAndFirstSelectLevelLastsUntilSet()
    {
        ActiveValueManager mgr = Activity();
        // True with no saved date and false only when LastEnterDate is today; yesterday and a
        // future date both count as a first entry.
        Assert.True(mgr.IsFirstEnterToday());
        mgr.LastEnterDate = DateTime.Now;
        Assert.False(mgr.IsFirstEnterToday());
        mgr.LastEnterDate = DateTime.Now.AddDays(-1);
        Assert.True(mgr.IsFirstEnterToday());
        mgr.LastEnterDate = new DateTime(DateTime.Now.Year + 1, 12, 31);
        Assert.True(mgr.IsFirstEnterToday());

        // Reads true until assigned; assigning true makes later reads false.
        Assert.True(mgr.IsFirstSelectLevel);
        mgr.IsFirstSelectLevel = true;
        Assert.False(mgr.IsFirstSelectLevel);
    }

    [Fact]
    public void CreateActiveCfgWritesBothConfigsAndTheManagerReloadsThem_TestActiveAdds100()
    {
        ActiveValueManager mgr = Activity();
        // One allowed count for the first source before CreateActiveCfg runs in a temp data
        // folder, none in the reloaded sources after it.
        Assert.Equal(1, mgr.GetPtSources()[0].AvailableCount);
        string dir = InTempData(mgr.CreateActiveCfg);

        Assert.True(File.Exists(Path.Combine(dir, "Resources", "ActiveValueRewardConfig.json")));
        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "ActiveValueRewardConfig.json")), File.ReadAllText(Path.Combine(dir, "Resources", "ActiveValueRewardConfig.json")));
        List<ActiveValueSrcConfig> sources = mgr.GetPtSources();
        Assert.Equal(new[] { 11, 12, 13, 14, 15, 16 }, sources.ConvertAll(s => s.SourceValue));
        Assert.All(sources, s => Assert.Equal(0, s.AvailableCount));
        Assert.Equal(new[] { 100, 200, 300, 400 }, mgr.GetPtRewards().ConvertAll(r => r.NeedValue));

        // Each TestActive adds 100; the second brings the total to 200 and opens chests 1 and 2.
        mgr.TestActive();
        Assert.Equal(100, mgr.ActiveValue);
        mgr.TestActive();
        Assert.Equal(new[] { 1, 2 }, mgr.GetAvailableChestIds());
    }
}
