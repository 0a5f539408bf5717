/*
 * Tests of LogSender and LogPageManager that read what they hand to the log API class from the
 * calls AndroidJavaClass records. StartSender puts game data and SDK requests at known values and
 * makes the managers object that yields the sender. Sent turns the recorded calls into records,
 * each an initLogT, its setter calls and a sendLogT, and Calls picks out the argument arrays for
 * one class and method. Each test triggers game actions such as item use, payment, page adds or a
 * pause, then compares fields of the records of one type. The recorded calls, the manager
 * singletons and Application.platform are shared state that the tests set and read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Page tracking and the log records of LogSender, read from the Java log API's recorded calls.
public class LogTests : GameTest
{
    /// <summary>
    /// Class name that every log record call goes to; Sent and the sendPageLogT checks filter the
    /// recorded calls on it.
    /// </summary>
    const string LogApi = "com.dorteza.gamecenter.sdk.offline.api.LogAPI";

    // The managers object as the scene holds it: AldeniaManager adds and starts the LogSender.
    LogSender StartSender()
    {
        // Death and consume records read these flags and run counters, so they are fixed before
        // the sender exists. The request list is emptied so payment checks see only this test's
        // requests.
        GameDataManager.Initialize();
        GameDataManager.CurrentGaming = false;
        GameDataManager.HasEnterLevelMode = false;
        DynamicData.RunDistance = 0;
        DynamicData.RunTime = 0;
        SDKManager.instance.sdkInstance.requests.Clear();
        Make("Managers", typeof(AldeniaManager));
        return AldeniaManager.instance.logSender;
    }

    // Each record sent (initLogT ... sendLogT) of a type: setter name -> argument.
    static List<Dictionary<string, object>> Sent(int type)
    {
        List<Dictionary<string, object>> sent = new List<Dictionary<string, object>>();
        Dictionary<string, object> open = null;
        // Calls are walked in recorded order, so a record holds only the setters that came between
        // its initLogT and its sendLogT; setters seen while no record is open are dropped.
        foreach (var c in AndroidJavaClass.Calls.Where(c => c.className == LogApi))
        {
            // initLogT starts a fresh record keyed "type", and any record that was still open is
            // discarded.
            if (c.method == "initLogT")
                open = new Dictionary<string, object> { ["type"] = c.args[0] };
            else if (c.method == "sendLogT")
            {
                // Each sendLogT must repeat the open record's type and name OnSendLogResult as its
                // callback, whatever type was asked for; with no open record the lookup throws and
                // the test fails.
                Assert.Equal(open["type"], c.args[0]);
                Assert.Equal("OnSendLogResult", c.args[1]);
                // Records of other types pass the checks but are not returned. Example:
                // initLogT(8), setConsumeItemId(1011), sendLogT(8, ...) yields {type: 8,
                // setConsumeItemId: 1011} for Sent(8) and nothing for Sent(7).
                if ((int)c.args[0] == type)
                    sent.Add(open);
                // Closing the record means that setter calls after a send are ignored until the
                // next initLogT.
                open = null;
            }
            else if (open != null)
                open[c.method] = c.args[0];
        }
        return sent;
    }

    /// <summary>
    /// Argument arrays of the recorded calls to one class and method, in call order; setMapid and
    /// sendPageLogT come outside initLogT records, so they are checked this way.
    /// </summary>
    static List<object[]> Calls(string className, string method)
    {
        return AndroidJavaClass.Calls.Where(c => c.className == className && c.method == method).Select(c => c.args).ToList();
    }

    /// <summary>
    /// A stack of itemId with count. The tmp and output records write a list of these as id_count
    /// entries, each followed by a comma, such as "3_2,5_1,".
    /// </summary>
    static Item Stack(int itemId, int count)
    {
        return ItemManager.instance.CloneItem(itemId, count);
    }

    [Fact]
    public void LogPageManagerCountsShowsAndPassesTheTopPageToPayment()
    {
        MakeStartScene();
        Frames(2);
        LogPageManager pages = Make("Pages", typeof(LogPageManager)).GetComponent<LogPageManager>();
        Assert.Same(pages, LogPageManager.Instance);
        // With this flag set, each Add raises an alert tip naming the page. The tips list is
        // cleared first, so the three shows are its first entries.
        pages.isShowPageIdWhenOnEnable = true;
        UIManager.instance.alertTips.Clear();

        // Each Add passes its id to setMapid; each Remove takes out the earliest entry of that id
        // and passes the new last entry, or 0 when none is left. Trace: the adds give [3,7,3] and
        // pass 3, 7, 3; Remove(3) leaves [7,3] and passes 3; Remove(3) leaves [7] and passes 7;
        // Remove(7) leaves [] and passes 0.
        pages.Add(3);
        pages.Add(7);
        pages.Add(3);
        pages.Remove(3);
        pages.Remove(3);
        pages.Remove(7);

        Assert.Equal(new object[] { 3, 7, 3, 3, 7, 0 }, Calls("com.dorteza.PaymentSdkV2.PaymentJoy", "setMapid").Select(a => a[0]));
        Assert.Equal(new[] { "面板ID：3 显示", "面板ID：7 显示", "面板ID：3 显示" }, UIManager.instance.alertTips.Take(3));

        // The counts outlive the removals, and off Android nothing goes to the payment class.
        AndroidJavaClass.Calls.Clear();
        // On a non-Android platform, Add still counts the page but makes no setMapid call.
        Application.platform = RuntimePlatform.WindowsPlayer;
        pages.Add(5);
        Assert.Empty(Calls("com.dorteza.PaymentSdkV2.PaymentJoy", "setMapid"));
        Application.platform = RuntimePlatform.Android;
        // Flush sends one sendPageLogT with logid 10. Its data lists each id in order of first
        // add, with the number of adds: 3_2,7_1,5_1. The same JSON ends up as the last alert tip.
        pages.Flush();
        Assert.Equal("{\"logid\":10,\"data\":\"3_2,7_1,5_1\"}", Calls(LogApi, "sendPageLogT").Single()[1]);
        Assert.Equal("发送界面展示日志：\n{\"logid\":10,\"data\":\"3_2,7_1,5_1\"}", UIManager.instance.alertTips.Last());
    }

    [Fact]
    public void LogPageShownRecordSendsTheCountsOnceAndKeepsThemWhenItCannot()
    {
        LogSender sender = StartSender();
        LogPageManager pages = Make("Pages", typeof(LogPageManager)).GetComponent<LogPageManager>();
        // With no page counted, Flush sends nothing.
        pages.Flush();
        Assert.Empty(Calls(LogApi, "sendPageLogT"));

        pages.Add(3);
        pages.Add(3);
        // Without internet the flush is skipped and the two adds of page 3 are kept, since they
        // appear in the later send.
        AldeniaManager.instance.aldeniaSDK.IsHaveInternet = false;
        pages.Flush();
        Assert.Empty(Calls(LogApi, "sendPageLogT"));

        AldeniaManager.instance.aldeniaSDK.IsHaveInternet = true;
        pages.Add(8);
        // Only a pause with true sends the counts, adding page 8 to the kept ones; the call's
        // arguments are log id 10, the JSON and an empty string.
        sender.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Empty(Calls(LogApi, "sendPageLogT"));
        sender.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Equal(new object[] { 10, "{\"logid\":10,\"data\":\"3_2,8_1\"}", "" }, Calls(LogApi, "sendPageLogT").Single());

        // A successful send clears the counts, so another Flush makes no second call.
        pages.Flush();
        Assert.Single(Calls(LogApi, "sendPageLogT"));
    }

    [Fact]
    public void LogSenderStartsWithTheLogFlagsAndItsHooksAndUnhooksOnDestroy()
    {
        // The log flags are read while the sender starts, so they are set before StartSender and
        // emptied right after, so that later tests don't see them.
        GMGSDK.AldeniaSDK.LogFlags = "{\"status\":1,\"data\":[1,0,1]}";
        LogSender sender = StartSender();
        GMGSDK.AldeniaSDK.LogFlags = "";
        // logsFlag is private; reflection reads the array parsed from the data list of the flags.
        FieldInfo flags = typeof(LogSender).GetField("logsFlag", BindingFlags.Instance | BindingFlags.NonPublic);
        // Starting the sender hooks it into the payment result delegate.
        Assert.Contains(PaymentManager.instance.onPayResult.GetInvocationList(), d => d.Target == (object)sender);

        Assert.Equal(new[] { 1, 0, 1 }, (int[])flags.GetValue(sender));
        // An empty string, an empty data list, a status of 0 and unparsable text each leave the
        // flags as they were.
        sender.onGotInitLog("");
        sender.onGotInitLog("{\"status\":1,\"data\":[]}");
        sender.onGotInitLog("{\"status\":0,\"data\":[0]}");
        sender.onGotInitLog("{status");
        Assert.Equal(new[] { 1, 0, 1 }, (int[])flags.GetValue(sender));

        ItemManager.instance.AddItem(ItemID.COIN, 10);
        ItemManager.instance.UseItem(ItemID.COIN, 1);
        Assert.Single(Sent(8));
        // Destroying the sender empties the payment delegate and stops item events from reaching
        // it. The next coin use adds no record, and Sent still counts the earlier one, since the
        // recorded calls are not cleared.
        Object.DestroyImmediate(sender.gameObject);
        Assert.Null(PaymentManager.instance.onPayResult);
        ItemManager.instance.UseItem(ItemID.COIN, 1);
        Assert.Single(Sent(8));
    }

    [Fact]
    public void LogDeathRecordCarriesTheGameData()
    {
        LogSender sender = StartSender();
        // Record fields trace back to these values. Role 100 at level 3, pet 31, snowboard 850 and
        // gameplay type 2 appear in the hero id string. Score, stars, coin collection, revive
        // count and path come from VI_SCORE, VI_STARLIGHT, GOLD, userReviveCount and JUMP_TYPE.
        // STARTCUBENUM 12 becomes the road name "12".
        ItemManager.instance.UpgradeItemTo(100, 3);
        ItemManager.instance.AddItem(ItemID.COIN, 50);
        GameDataManager.setVal(G_DataType.ROLE, 100);
        GameDataManager.setVal(G_DataType.ROLE_PET_ITEM_ID, 31);
        GameDataManager.setVal(G_DataType.SNOWBOARD, 850);
        GameDataManager.setVal(G_DataType.GAMEPLAYTYPE, 2);
        GameDataManager.setVal(G_DataType.VI_SCORE, 900);
        GameDataManager.setVal(G_DataType.VI_STARLIGHT, 3);
        GameDataManager.setVal(G_DataType.GOLD, 45);
        GameDataManager.setVal(G_DataType.STARTCUBENUM, 12);
        GameDataManager.setVal(G_DataType.userReviveCount, 1);
        GameDataManager.setVal(G_DataType.RUNTIME, 42);
        GameDataManager.setVal(G_DataType.JUMP_TYPE, 4);
        // Becomes setDeathItemCosts as the JSON array ["3_2"].
        GameDataManager.addCostItem((ItemID)3, 2);
        // RunTime 61.8 is written as game time 61, so the fraction is dropped rather than rounded.
        DynamicData.RunTime = 61.8f;

        // This gives three death records: the start record's result is -100, sendPlayLog(true)
        // gives 1 and sendPlayLog() gives 0.
        sender.SendStartGameLog();
        // The start record's distance is 42, the RUNTIME value. RunDistance is set only after that
        // record, and the next record writes 123.7 as 123.
        DynamicData.RunDistance = 123.7f;
        sender.sendPlayLog(true);
        sender.sendPlayLog();

        List<Dictionary<string, object>> sent = Sent(7);
        Assert.Equal(3, sent.Count);
        Dictionary<string, object> r = sent[0];
        Assert.Equal("100_3_31_1_0_-1_850_0_2", r["setDeathHeroId"]);
        Assert.Equal(900, r["setDeathScore"]);
        Assert.Equal(3, r["setDeathGameStar"]);
        Assert.Equal(45, r["setDeathCoinCollection"]);
        Assert.Equal(42, r["setDeathDistance"]);
        Assert.Equal("12", r["setDeathRoadName"]);
        Assert.Equal(1, r["setDeathRevieveCount"]);
        Assert.Equal("[\"3_2\"]", r["setDeathItemCosts"]);
        Assert.Equal(50, r["setDeathDiamondNum"]);
        Assert.Equal(-100, r["setDeathResult"]);
        Assert.Contains("\"1_50\"", (string)r["setDeathItems"]);
        Assert.Equal(61, r["setDeathGameTime"]);
        Assert.Equal(4, r["setDeathPath"]);
        Assert.Equal(123, sent[1]["setDeathDistance"]);
        Assert.Equal(new object[] { 1, 0 }, sent.Skip(1).Select(s => s["setDeathResult"]));
    }

    [Fact]
    public void LogConsumeRecordForSpentCurrencyCarriesThePayIntent()
    {
        StartSender();
        GameDataManager.setVal(G_DataType.GAMEPLAYTYPE, 2);
        ItemManager.instance.AddItem(ItemID.COIN, 30);
        ItemManager.instance.AddItem(ItemID.CASH, 30);
        ItemManager.instance.AddItem(3, 5);
        // The saved intent supplies the consume record's item id 1011 and path LackCoin. The
        // record's hero id string holds 1011 and 1 from the intent and ends with gameplay type 2.
        LogSender.SaveIntentPayInfo(PayReason.DEGREE_BUY, 1011, 1, -1, PayPos.LackCoin);

        // Spending 20 coins gives the first record, with 20 as its diamond number and 1 as its
        // card number. Outside a level its distance is -9999 and its max level 0.
        ItemManager.instance.UseItem(ItemID.COIN, 20);
        // Using item 3 adds no record, and neither does the coin event dispatched with needSendLog
        // false; only two records are expected.
        ItemManager.instance.UseItem(3, 1);
        ItemCountChangeEvent quiet = new ItemCountChangeEvent(ItemID.COIN, -1);
        quiet.needSendLog = false;
        GameEventDispatcher.dispatcherEvent("ItemCountChangeEvent", quiet);
        // Inside a level, spending 7 cash gives the second record, with card number 2, distance 5
        // and max level 5. The flags are put back afterwards.
        GameDataManager.CurrentGaming = true;
        GameDataManager.HasEnterLevelMode = true;
        GameDataManager.setVal(G_DataType.STARTCUBENUM, 5);
        ItemManager.instance.AddItem(ItemID.LVL, 4);
        ItemManager.instance.UseItem(ItemID.CASH, 7);
        GameDataManager.CurrentGaming = false;
        GameDataManager.HasEnterLevelMode = false;

        List<Dictionary<string, object>> sent = Sent(8);
        Assert.Equal(2, sent.Count);
        Dictionary<string, object> r = sent[0];
        Assert.Equal("3_1011_1_0_0_2", r["setConsumeHeroId"]);
        Assert.Equal(1, r["setConsumeCardNum"]);
        Assert.Equal(1011, r["setConsumeItemId"]);
        Assert.Equal(-9999, r["setConsumeDistance"]);
        Assert.Equal(20, r["setConsumeDiamondNum"]);
        Assert.Equal((int)PayPos.LackCoin, r["setConsumePath"]);
        Assert.Equal(0, r["setConsumeMaxLevel"]);
        Assert.Equal(new object[] { 2, 5, 7, 5 }, new[] { "setConsumeCardNum", "setConsumeDistance", "setConsumeDiamondNum", "setConsumeMaxLevel" }.Select(k => sent[1][k]));
    }

    [Fact]
    public void LogPaymentRecordOnlyForAPaidCharge()
    {
        StartSender();
        // The saved intent gives the payment record its path GameRunUI and the 4 and -1 in its
        // hero id string.
        LogSender.SaveIntentPayInfo(PayReason.Pause, 4, -1, 2, PayPos.GameRunUI);
        try
        {
            // An unpaid charge makes no payment record.
            PaymentManager.instance.PayMoney(1, 0, 6, "武器大礼包", paid => { });
            Assert.Empty(Sent(9));
            // With payments reported as paid, the gift charge is recorded and remembered as the
            // nearest charge item 1510. The finally block switches the flag back even if an
            // assertion fails.
            PaymentSdk.SetPaidForTest(true);
            PaymentManager.instance.PayMoney(1, 0, 6, "武器大礼包", paid => { });
            Assert.Equal(1510, PaymentManager.instance.getNearChargeItemContent().itemId);
            PayTools.Pay(-1, 1, "钻石", paid => { });   // the 1-yuan diamond top-up
            Assert.Equal((int)ItemID.JewelContain, PaymentManager.instance.getNearChargeItemContent().itemId);
        }
        finally
        {
            PaymentSdk.SetPaidForTest(false);
        }

        Dictionary<string, object> r = Sent(9).First();
        // The first record has charge id 0, money 6 and level -9999. The diamond top-up after it
        // is recorded with id 1 and money 1.
        Assert.Equal(0, r["setChargeId"]);
        Assert.Equal("0_4_-1_0_0_0", r["setChargeHeroId"]);
        Assert.Equal(6f, r["setChargeMoney"]);
        Assert.Equal(-9999, r["setChargeLevel"]);
        Assert.Equal((int)PayPos.GameRunUI, r["setChargePath"]);
        Assert.Equal(new object[] { 1, 1f }, new[] { "setChargeId", "setChargeMoney" }.Select(k => Sent(9).Last()[k]));
        // Only the two paid charges appear among the SDK requests.
        Assert.Equal(new[] { "pay 6 1 武器大礼包 1", "pay 1 20 钻石 1" }, SDKManager.instance.sdkInstance.requests);
    }

    [Fact]
    public void LogTmpClickPageJumpAndOutputRecordsCarryTheirFields()
    {
        LogSender sender = StartSender();
        ItemManager.instance.UpgradeItemTo(100, 2);
        GameDataManager.setVal(G_DataType.ROLE, 100);
        GameDataManager.setVal(G_DataType.GAMEPLAYTYPE, 1);
        List<Item> items = new List<Item> { Stack(3, 2), Stack(5, 1) };

        sender.SendTmpLog(2, 5, 31, items);
        sender.SendTmpLog(1, 0, 0, null);
        sender.SendDebugLog(true, 77, "p");
        sender.SendDebugLog(false, 78);
        sender.SendPageLog(false, "主界面", "幸运转盘按钮", "m");
        sender.SendCollectInfo(items, 4);
        sender.SendCollectInfo(Stack(6, 3), 9);

        // Tmp records (type 10) hold the items "3_2,5_1,", type 2, level 5 and the pet id as the
        // string "31". A null list is written as an empty string.
        List<Dictionary<string, object>> tmp = Sent(10);
        Assert.Equal(new object[] { "3_2,5_1,", 2, 5, "31" }, new[] { "setSnapItems", "setSnapType", "setSnapLevel", "setSnapPetId" }.Select(k => tmp[0][k]));
        Assert.Equal("", tmp[1]["setSnapItems"]);
        // Click records (type 12): SendDebugLog(true, ...) uses page 103 and its param, while
        // false uses page 104 with an empty param. The hero id string holds role 100 at level 2
        // and ends with gameplay type 1.
        List<Dictionary<string, object>> click = Sent(12);
        Assert.Equal(new object[] { "100_2_0_-1_0_-1_0_-1_1", 77, 103, "p" }, new[] { "setClickHeroId", "setClickId", "setClickPage", "setClickParam" }.Select(k => click[0][k]));
        Assert.Equal(new object[] { 104, "" }, new[] { "setClickPage", "setClickParam" }.Select(k => click[1][k]));
        // SendPageLog(false, ...) gives page type 2, with from, to and remark as passed.
        Assert.Equal(new object[] { 2, "主界面", "幸运转盘按钮", "m" }, new[] { "setPageType", "setPageFrom", "setPageTo", "setPageRemark" }.Select(k => Sent(11).Single()[k]));
        // Output records (type 6) take the collect type and the item list, and the list overload
        // also takes gameplay type 1. A single stack is written as "6_3,".
        List<Dictionary<string, object>> output = Sent(6);
        Assert.Equal(new object[] { 4, "3_2,5_1,", 1 }, new[] { "setOutPutType", "setOutPutItems", "setOutPutGamemode" }.Select(k => output[0][k]));
        Assert.Equal(new object[] { 9, "6_3," }, new[] { "setOutPutType", "setOutPutItems" }.Select(k => output[1][k]));
    }

    [Fact]
    public void LogWithoutInternetOnlyThePageJumpIsSent()
    {
        LogSender sender = StartSender();
        ItemManager.instance.AddItem(ItemID.COIN, 10);
        GameDataManager.setVal(G_DataType.ROLE, 100);
        AldeniaManager.instance.aldeniaSDK.IsHaveInternet = false;
        // The recorded calls are cleared after the sender starts and the coins are added, so only
        // the calls below count.
        AndroidJavaClass.Calls.Clear();
        PaymentSdk.SetPaidForTest(true);
        try
        {
            sender.SendStartGameLog();
            ItemManager.instance.UseItem(ItemID.COIN, 1);
            PaymentManager.instance.PayMoney(1, 0, 6, "武器大礼包", paid => { });
            sender.SendTmpLog(1, 1, 1, null);
            sender.SendDebugLog(true, 1);
            sender.SendCollectInfo(Stack(3, 1), 1);
            sender.SendPageLog(true, "a", "b", "");
        }
        finally
        {
            PaymentSdk.SetPaidForTest(false);
        }
        // Only one initLogT and one sendLogT are recorded, both for type 11, the page jump record.
        // The paid charge also makes no SDK request.
        Assert.Equal(new object[] { 11, 11 }, Calls(LogApi, "initLogT").Concat(Calls(LogApi, "sendLogT")).Select(a => a[0]));
        Assert.Empty(SDKManager.instance.sdkInstance.requests);
    }
}
