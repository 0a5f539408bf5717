/*
 * Collects gameplay, spending, payment, click, page and output statistics and forwards them
 * through JNI static calls to a Java logging class on Android; off Android those forwarding calls
 * do nothing. LogPageManager is a singleton that survives scene loads. It keeps a stack of open
 * page ids and a show count per id, pushes the top id to a payment Java class, and hands the
 * counts to LogSender.SendPageShownLog when the app pauses. LogSender's senders read values from
 * game-data managers, open a log with InitLog, fill its fields through CallMethod and close it
 * with SendLog. SaveIntentPayInfo stores a static purchase intent that later consume and charge
 * logs read.
 */
using System.Collections.Generic;
using LitJson;
using MiniJSON;
using UnityEngine;
public class LogPageManager : MonoBehaviour
{
    /// <summary>
    /// When true, Add and SendPageShownLog also show an on-screen tip with the page id or the JSON
    /// being sent.
    /// </summary>
    public bool isShowPageIdWhenOnEnable = false;
    private static LogPageManager _instance;

    /// <summary>
    /// Starts at -1 before any page is added, and becomes 0 once the stack empties again.
    /// </summary>
    private int _curTopPage = -1;
    /// <summary>
    /// Stack of open page ids in the order they were added; the last element is the top page.
    /// </summary>
    private List<int> pages = new List<int>();
    /// <summary>
    /// Show count per page id since the last send. Add increments it, and SendPageShownLog clears
    /// it after building its payload.
    /// </summary>
    private Dictionary<int, int> caching = new Dictionary<int, int>();
    private AndroidJavaClass mPayCls;
    /// <summary>
    /// On Android every assignment also forwards the new value through SetMapId, creating the Java
    /// class on first use. On other platforms only the field changes.
    /// </summary>
    int curTopPage
    {
        get 
        {
            return _curTopPage;
        }
        set 
        {
            _curTopPage = value;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (mPayCls == null)
                {
                    mPayCls = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
                }
                SetMapId();
            }
        }
    }
    /// <summary>
    /// Returns without a call when mPayCls was never created, which is always the case off Android.
    /// </summary>
    private void SetMapId()
    {
        if (mPayCls == null)
            return;
        mPayCls.CallStatic("setMapid",_curTopPage);
    }


    /// <summary>
    /// Lazy lookup. If Awake has not run yet, it searches the scene. It logs an error and returns
    /// null when no LogPageManager exists, so callers such as OnApplicationPause must have one
    /// mounted.
    /// </summary>
    public static LogPageManager Instance
    {
        get
        {

            if (_instance == null)
            {
                _instance = FindObjectOfType<LogPageManager>();
                if (_instance == null)
                {
                    Debug.LogError("你没有挂载LogPageManager对象");
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// Keeps the object across scene loads and overwrites any instance found earlier, so the most
    /// recently awakened manager wins.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        _instance = this;
    }

    /// <summary>
    /// Locks on the pages list, so the count update, the push and the top-page change happen as one
    /// step with respect to Remove. A duplicate id is pushed again and counted again, e.g. adding 7
    /// twice gives caching[7] = 2 and two entries in pages.
    /// </summary>
    public void Add(int pageId)
    {
        lock (pages)
        {
            if (!caching.ContainsKey(pageId))
            {
                caching[pageId] = 0;
            }
            caching[pageId] = caching[pageId] + 1;

            pages.Add(pageId);
            curTopPage = pageId;

            if (isShowPageIdWhenOnEnable)
            {
                AldeniaManager.instance.mUIInf.ShowAlertTip("面板ID：" + pageId + " 显示");
            }
        }

    }
    /// <summary>
    /// List.Remove drops only the first matching entry. For example, with pages [3,5,3], Remove(3)
    /// leaves [5,3] and the top stays 3. An id that is not in the list changes nothing, but the top
    /// is still reassigned and forwarded.
    /// </summary>
    public void Remove(int pageId)
    {
        lock (pages)
        {
            pages.Remove(pageId);
            if (pages.Count > 0)
            {
                curTopPage = pages[pages.Count - 1];
            }
            else
            {
                // An empty stack reports page 0, not the initial -1.
                curTopPage = 0;
            }
        }
    }
    /// <summary>
    /// Passes the live caching dictionary by reference. SendPageShownLog empties it only when it
    /// gets past its internet and empty-data checks.
    /// </summary>
    public void Flush()
    {
        AldeniaManager.instance.logSender.SendPageShownLog(caching);
    }
}




public class LogSender : MonoBehaviour
{
    AldeniaManager aldeniaManager;
    AndroidJavaClass mJavaClass;
    AndroidJavaClass mLogJavaCls;
    /// <summary>
    /// Filled by onGotInitLog with one int per element of the "data" array; it stays null until a
    /// parsable reply arrives.
    /// </summary>
    int[] logsFlag;
    PayLogInfo lastPayInfo;
    private string initStr_editor = "{\"status\":1,\"data\":[1,1,1,1,1,1,1]}";
    /// <summary>
    /// realtimeSinceStartup of the previous getExtraData call, used for its 0.1 second duplicate
    /// window.
    /// </summary>
    float lastTime = 0;
    /// <summary>
    /// Must run before any send: IsHaveInternet reads aldeniaManager, which is set here. Off
    /// Android mLogJavaCls stays null and every log call becomes a no-op.
    /// </summary>
    public void Initialize()
    {
        aldeniaManager = AldeniaManager.instance;
        aldeniaManager.aldeniaSDK.initLogFlag(onGotInitLog);
        PaymentManager.instance.onPayResult += OnPayResult;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountListener);
        GameEventDispatcher.addListener("G_StartGameEvent", OnStartGameListener);
        mJavaClass = aldeniaManager.aldeniaSDK.GetSDKJavaClass();
        if (Application.platform == RuntimePlatform.Android)
        {
            mLogJavaCls = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.LogAPI");
        	Debug.Log("mLogJavaCls:"+mLogJavaCls);
        }
    }

    void OnDestroy()
    {
        PaymentManager.instance.onPayResult -= OnPayResult;
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountListener);
        GameEventDispatcher.removeListener("G_StartGameEvent", OnStartGameListener);
    }

    /// <summary>
    /// Callback registered with initLogFlag. An empty string is ignored. Otherwise the reply is
    /// parsed with MiniJSON and, when "status" is 1, logsFlag is rebuilt from "data". A non-empty
    /// "data" array replaces logsFlag, while an empty one leaves the previous flags in place.
    /// </summary>
    public void onGotInitLog(string data)
    {
        if (data.Length == 0)
        { 
        }
        else
        {
            string jsondata = initStr_editor;
            if (!string.IsNullOrEmpty(data))
            {
                jsondata = data;
            }
            Debug.Log("onGotInitLog:"+jsondata+"_"+data);
            Dictionary<string, object> mData = MiniJSON.Json.Deserialize(jsondata) as Dictionary<string, object>;
            try
            {
                // Concatenating with "" compares the string form, so a numeric 1 and the string
                // "1" both pass.
                if (mData["status"] + "" == "1")
                {
                    List<object> list = mData["data"] as List<object>;
                    if (list.Count > 0)
                    {
                        // Parse failures, a missing key or a non-list "data" all throw inside the
                        // try and end in the catch, which only logs. After a failed parse,
                        // logsFlag may be partly filled.
                        logsFlag = new int[list.Count];
                        for (int i = 0; i < list.Count; i++)
                            logsFlag[i] = int.Parse(list[i] + "");
                    }
                }
            }
            catch (System.Exception)
            {
                Debug.Log("解析日志数据发生报错");
            }
        }
    }

    /// <summary>
    /// -100 marks a game start. The bool overload sends 1 for success and 0 for failure through the
    /// same private method.
    /// </summary>
    public void SendStartGameLog()
    {
        sendPlayLog(-100);
    }

    public void sendPlayLog(bool isSuccess = false)
    {
        sendPlayLog(isSuccess ? 1 : 0);
    }

    /// <summary>
    /// Builds one death log: it gathers item usage, distance and road name, then sets each field
    /// between InitLog and SendLog of the same type so that they all land in that log.
    /// </summary>
    private void sendPlayLog(int code) // 死亡统计（很重要）
    {
        if (!CanSendLog(SDKLogType.死亡日志))
            return;
        if (!IsHaveInternet)
        {
            return;
        }

        // Each used item becomes an "itemId_count" string, and the array is serialized as JSON,
        // e.g. ["12_3","40_1"]. With no items it is "[]".
        Dictionary<int, Item> costItems = GameDataManager.getCostItems();
        string[] itemsData = new string[0];
        int i;
        if (costItems != null && costItems.Count > 0)
        {
            i = 0;
            itemsData = new string[costItems.Count];
            foreach (int key in costItems.Keys)
            {
                itemsData[i] = costItems[key].itemId + "_" + costItems[key].Count;
                i++;
            }
        }
        string usedItemIds = MiniJSON.Json.Serialize(itemsData);

        int page = 1;
        int ver_platform = -1;
        int roleid = GameDataManager.getCurrentRoleId();
        int ver_platform1 = -1;
        if (GameDataManager.getVali(G_DataType.CUBE_COUNT_S, false) > 0) // 方块数量
        {
            ver_platform = GameDataManager.getVali(G_DataType.CUBE_COUNT, false);
        }

        int subroleid = GameDataManager.getCurrentPetId();
        string roadName = GameDataManager.getValstr(G_DataType.CUSTOM_STAGE, false);//获取自制关卡ID
        // A custom stage id takes precedence. Otherwise the numeric STARTCUBENUM value is sent as
        // text.
        if (string.IsNullOrEmpty(roadName))
        {
            roadName = GameDataManager.getVali(G_DataType.STARTCUBENUM, false).ToString(); // 方块编号
        }
        int revieveCount = GameDataManager.getVali(G_DataType.userReviveCount, false);  // 复活次数

        int rider = -1, snowboard = -1;
        rider = GameDataManager.getCurrentRiderId();
        snowboard = GameDataManager.getCurrentSnowboardId();

        string jiaxiao = "";
        int distance = 0;
        // Falls back to the stored RUNTIME value when RunDistance is zero or negative. Both are
        // truncated to int, e.g. 152.8 becomes 152.
        if (DynamicData.RunDistance > 0)
        {
            distance = (int)DynamicData.RunDistance;
        }
        else
            distance = (int)GameDataManager.getValf(G_DataType.RUNTIME, false);


        Debug.Log("游戏星级：" + GameDataManager.getVali(G_DataType.VI_STARLIGHT, false));



        InitLog(SDKLogType.死亡日志);                                                                   
        CallMethod("setDeathHeroId", parseHeroId(true));
        CallMethod("setDeathScore", GameDataManager.getVali(G_DataType.VI_SCORE, false));
        CallMethod("setDeathGameStar", GameDataManager.getVali(G_DataType.VI_STARLIGHT, false));
        CallMethod("setDeathCoinCollection", GameDataManager.getVali(G_DataType.GOLD, false));
        CallMethod("setDeathDistance", distance);
        CallMethod("setDeathRoadName", roadName);
        CallMethod("setDeathRevieveCount", GameDataManager.getVali(G_DataType.userReviveCount, false));
        CallMethod("setDeathItemCosts", usedItemIds);
        CallMethod("setDeathDiamondNum", ItemManager.instance.GetItem(ItemID.COIN).Count);
        CallMethod("setDeathResult", code);
        CallMethod("setDeathItems", ItemManager.instance.GetItemDataString());
    
        CallMethod("setDeathGameTime", (int)DynamicData.RunTime);
        CallMethod("setDeathPath", GameDataManager.getVali(G_DataType.JUMP_TYPE, false));

        SendLog(SDKLogType.死亡日志);
    }

    /// <summary>
    /// Logs a currency spend. OnItemCountListener calls it with a positive cost and the coin or
    /// cash item id.
    /// </summary>
    public void sendConsumeLog(int cost, int costItemId, int itemId = -1)//消费统计（很重要）
    {

        if (!CanSendLog(SDKLogType.消费日志))
            return;
        if (!IsHaveInternet)
        {
            return;
        }

        // With no item id given, the item from the last SaveIntentPayInfo is used. curPayLog is
        // created statically, so it is non-null unless reassigned.
        if (itemId <= 0 && curPayLog != null)
        {
            itemId = curPayLog.itemId;
        }
        InitLog(SDKLogType.消费日志);
        CallMethod("setConsumeHeroId", parseHeroId(false));
        CallMethod("setConsumeCardNum", costItemId);
        CallMethod("setConsumeItemId", itemId);
        // CurLevel is -9999 when no game is in progress.
        CallMethod("setConsumeDistance", CurLevel);
        CallMethod("setConsumeDiamondNum", cost);
        CallMethod("setConsumePath", (int)(curPayLog == null ? PayPos.None : curPayLog.path));
        CallMethod("setConsumeMaxLevel", MaxLevel);

        SendLog(SDKLogType.消费日志);
    }

    /// <summary>
    /// Runs only on a successful payment result. It first calls the SDK pay method with the
    /// charge's money truncated to int, then builds the charge log. Unlike the other senders, it
    /// has no CanSendLog check.
    /// </summary>
    public void sendPaymentLog(int chargeId)//计费日志
    {
        if (!IsHaveInternet)
        {
            return;
        }

        try
        {
            chargeConfig chargeConfig = PaymentManager.instance.getChargeItem(chargeId);
            if (chargeConfig != null)
                SDKManager.instance.sdkInstance.pay((int)chargeConfig.money, chargeConfig.count, chargeConfig.desc, 1);

            // Looks the charge up a second time. If getChargeItem returned null, this line throws,
            // the catch logs the message and no charge log is sent.
            float money = PaymentManager.instance.getChargeItem(chargeId).money;
            ChargeItemContent content = PaymentManager.instance.getNearChargeItemContent();

            InitLog(SDKLogType.计费日志);
            CallMethod("setChargeId", chargeId);
            CallMethod("setChargeHeroId", parseHeroId(false));
            CallMethod("setChargeMoney", money);
            CallMethod("setChargeLevel", CurLevel);
            CallMethod("setChargePath", (int)(curPayLog == null ? PayPos.None : curPayLog.path));
            CallMethod("setChargeMaxLevel", MaxLevel);
            SendLog(SDKLogType.计费日志);
        }
        catch (System.Exception e)
        {
            Debug.Log("sendPaymentLog Exception ====" + e.Message);
        }
    }

    public void sendPaymentFailLog(int chargeId)
    {
    }

    public void SendCollectInfo(Item item,int type)
    {
        List<Item> mList = new List<Item>();
        mList.Add(item);
        SendCollectInfo(mList, type);
    }

    /// <summary>
    /// Sends a snapshot log of items, type, level and pet id. Items are joined as "id_count," with
    /// the trailing comma kept, and a null list sends "".
    /// </summary>
    public void SendTmpLog(int type, int level, int getPetId, List<Item> items)
    {
        if (!CanSendLog(SDKLogType.临时日志))
            return;
        if (!IsHaveInternet)
        {
            return;
        }
        int id = 6;
        string itemStr = "";
        if (items != null)
        {
            int itemCount = items.Count;
            for (int i = 0; i < itemCount; i++)
            {
                Item item = items[i];
                itemStr = itemStr + item.itemId + "_" + item.Count + ","; 
            }
        }
        int ver_platform = -1;
        int roleid = GameDataManager.getCurrentRoleId();
        int ver_platform1 = - 1;
        if (GameDataManager.getVali(G_DataType.CUBE_COUNT_S, false) > 0) // 方块数量
        {
            ver_platform = GameDataManager.getVali(G_DataType.CUBE_COUNT, false);
        }

        int subroleid = GameDataManager.getCurrentPetId();
        string roadName = GameDataManager.getValstr(G_DataType.CUSTOM_STAGE, false);//获取自制关卡ID
        if (string.IsNullOrEmpty(roadName))
        {
            roadName = GameDataManager.getVali(G_DataType.STARTCUBENUM, false).ToString(); // 方块编号
        }
        int revieveCount = GameDataManager.getVali(G_DataType.userReviveCount, false);  // 复活次数

        int rider = -1, snowboard = -1;
        rider = GameDataManager.getCurrentRiderId();
        snowboard = GameDataManager.getCurrentSnowboardId();
        InitLog(SDKLogType.临时日志);
        CallMethod("setSnapItems", itemStr);
        CallMethod("setSnapType", type);
        CallMethod("setSnapLevel", level);
        CallMethod("setSnapPetId", getPetId+"");
        SendLog(SDKLogType.临时日志);
    }
    /// <summary>
    /// Sends a click log for uniqueId. The page flag maps true to 103 and false to 104, and param
    /// defaults to "".
    /// </summary>
    public void SendDebugLog(bool page,int uniqueId,string param="")
    {
        if (!CanSendLog(SDKLogType.点击日志))
            return;
        if (!IsHaveInternet)
        {
            return;
        }
        int sendTimes = 7;
        int ver_platform = -1;
        int roleid = GameDataManager.getCurrentRoleId();
        int ver_platform1 = -1;
        if (GameDataManager.getVali(G_DataType.CUBE_COUNT_S, false) > 0) // 方块数量
        {
            ver_platform = GameDataManager.getVali(G_DataType.CUBE_COUNT, false);
        }

        int subroleid = GameDataManager.getCurrentPetId();
        int rider = -1, snowboard = -1;
        rider = GameDataManager.getCurrentRiderId();
        snowboard = GameDataManager.getCurrentSnowboardId();

        InitLog(SDKLogType.点击日志);
        CallMethod("setClickHeroId", parseHeroId(true));
        CallMethod("setClickId", uniqueId);
        CallMethod("setClickPage", page?103:104);
        CallMethod("setClickParam", param);
        SendLog(SDKLogType.点击日志);
    }
    /// <summary>
    /// Page jump log. It has no internet check, so it reaches the Java class even when offline.
    /// isPage maps to 1 and any other case to 2.
    /// </summary>
    public void SendPageLog(bool isPage, string from, string to, string mark)
    {
        if (!CanSendLog(SDKLogType.页面跳转日志))
            return;
        Debug.Log("发送界面跳转日志 ： " + from + "__" + to + "__" + mark);
        InitLog(SDKLogType.页面跳转日志);
        CallMethod("setPageType", isPage?1:2);
        CallMethod("setPageFrom", from);
        CallMethod("setPageTo", to);
        CallMethod("setPageRemark", mark);
        SendLog(SDKLogType.页面跳转日志);
    }

    /// <summary>
    /// Output log for gained items. items must be non-null because Count is read directly. The
    /// string keeps its trailing comma, e.g. two items give "5_10,8_1,".
    /// </summary>
    public void SendCollectInfo(List<Item> items, int type)//产出统计
    {
        if (!CanSendLog(SDKLogType.产出日志))
            return;
        if (!IsHaveInternet)
        {
            return;
        }
        int id = 5;

        int itemCount = items.Count;
        Item item;
        string itemStr = "";
        for (int i = 0; i < itemCount; i++)
        {
            item = items[i];
            itemStr = itemStr + item.itemId + "_" + item.Count + ",";
        }
        InitLog(SDKLogType.产出日志);
        CallMethod("setOutPutType", type);
        CallMethod("setOutPutItems", itemStr);
        CallMethod("setOutPutGamemode", GameDataManager.getVali(G_DataType.GAMEPLAYTYPE, false));
        SendLog(SDKLogType.产出日志);


    }

    /// <summary>
    /// Sends the per-page show counts from LogPageManager as a JSON string in one sendPageLogT
    /// call, rather than through the InitLog/SendLog pair, then clears the dictionary.
    /// </summary>
    internal void SendPageShownLog(Dictionary<int, int> data)
    {
        if (!CanSendLog(SDKLogType.界面展示日志))
            return;
        if (!IsHaveInternet)
        {
            return;
        }
        int id = 10;

        if (data == null || data.Count == 0)
            return;

        Dictionary<string, object> rest = new Dictionary<string, object>();

        IEnumerator<int> coll = data.Keys.GetEnumerator();

        string datastr = "";
        // Builds "id_count," pairs and trims the final comma. For example, {7:2, 9:1} gives
        // "7_2,9_1" and the JSON {"logid":10,"data":"7_2,9_1"}.
        while (coll.MoveNext())
        {
            datastr = datastr + coll.Current+"_"+data[coll.Current]+",";
        }
        datastr = datastr.Substring(0, datastr.Length - 1);
        rest["logid"] = id;
        rest["data"] = datastr;
        string textdata = MiniJSON.Json.Serialize(rest);
        if (LogPageManager.Instance != null && LogPageManager.Instance.isShowPageIdWhenOnEnable)
        {
            AldeniaManager.instance.mUIInf.ShowAlertTip("发送界面展示日志：\n" + textdata); 
        }
        if(mLogJavaCls!=null)
        {
            Debug.LogError("界面展示日志:"+textdata);

            mLogJavaCls.CallStatic("sendPageLogT",10,textdata,"");
        }

        // Runs even when mLogJavaCls is null, so off Android each flush discards the counts
        // without sending them.
        data.Clear();

    }

    /// <summary>
    /// Returns true for every type, so the CanSendLog guards in the senders never stop a log.
    /// </summary>
    private bool CanSendLog(SDKLogType type)
    {
        return true;
    }
    /// <summary>
    /// Reads aldeniaManager, which is null until Initialize runs; a send before that throws here.
    /// </summary>
    bool IsHaveInternet
    {
        get
        {
            return aldeniaManager.aldeniaSDK.IsHaveInternet;
        }
    }

    /// <summary>
    /// Joins the saved intent as "type_itemId_level_pos_gamePlayType_startCubeNum", plus "_extra"
    /// when extra is set. It also snapshots the intent so that the next call can detect an
    /// unchanged one.
    /// </summary>
    private string getExtraData()
    {
        try {
			if (curPayLog == null)
			{
				Debug.LogError("没有设置当前消费/重新信息的目的");
				return "";
			}

			string extra = ""+curPayLog.type+"_"+curPayLog.itemId+"_"+curPayLog.level+"_"+curPayLog.pos
				+"_"+GameDataManager.getVali(G_DataType.GAMEPLAYTYPE, false)+"_"+GameDataManager.getVali(G_DataType.STARTCUBENUM, false);
			
			if (!string.IsNullOrEmpty(curPayLog.extra))
			{
				extra = extra + "_" + curPayLog.extra;
			}
            // 检测当前数据和上一次的数据，如果一模一样，那么就要记得看是不是有在请求log之前没有调用SaveIntentPayInfo
            if (lastPayInfo!=null)
            {
                // The comparison runs only when more than 0.1 seconds have passed since the last
                // call. Identical intents sent in quick succession are not reported.
                if ((Time.realtimeSinceStartup - lastTime) > 0.1)
                {

                    if (lastPayInfo != null && lastPayInfo.type == curPayLog.type
                        && lastPayInfo.itemId == curPayLog.itemId
                        && lastPayInfo.level == curPayLog.level
                        && lastPayInfo.pos == curPayLog.pos
                        && lastPayInfo.extra.Equals(curPayLog.extra)
                        && lastPayInfo.time == curPayLog.time
                        && lastPayInfo.path == curPayLog.path)
                    {
                        Debug.LogError("Current log-info equal with last , Are you sure have call SaveIntentPayInfo for this SendLog , please check your code ! ");
                    }
                }
            }
            lastTime = Time.realtimeSinceStartup;
            // Stores a copy, not a reference. Later edits to curPayLog by SaveIntentPayInfo
            // therefore do not alter the snapshot.
            lastPayInfo = PayLogInfo.copy(curPayLog);

			return extra;
		
		} catch {
			Debug.LogError("解析玩家消费/计费信息的时候报错了！！~");
        }

		return "";
	}

    /// <summary>
    /// Static, so one purchase intent is shared by every LogSender and read by the consume and
    /// charge logs and parseHeroId(false).
    /// </summary>
    static PayLogInfo curPayLog = new PayLogInfo();
    /// <summary>
    /// Call this before the spend or purchase it describes, because later logs read these fields
    /// for path, item id and level. The time is whole seconds since startup.
    /// </summary>
    public static void SaveIntentPayInfo(PayReason reason,int itemId,int itemLevel,int pos,PayPos path,string extra="")
    {
        curPayLog.type = (int)reason;
        curPayLog.itemId = itemId;
        curPayLog.level = itemLevel;
        curPayLog.pos = pos;
        curPayLog.extra = extra;
        curPayLog.path = path;
        curPayLog.time = (int)Time.realtimeSinceStartup;
    }
    /// <summary>
    /// Returns the live curPayLog written by SaveIntentPayInfo, not the lastPayInfo snapshot.
    /// </summary>
    public PayLogInfo LastPayInfo
    {
        get { return curPayLog; }
    }
    public void sendCurrencyCostLog(int itemID,float distance=-1)
    {
    }
    /// <summary>
    /// Flushes page counts only when pausing, not on resume. It needs a LogPageManager in the
    /// scene, because Instance returns null otherwise.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            LogPageManager.Instance.Flush();
        }
    }

    /// <summary>
    /// A resultCode of 1 sends the charge log, and any other code goes to sendPaymentFailLog, whose
    /// body is empty.
    /// </summary>
    public void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData)
    {
        if (resultCode == 1) // 支付成功
        {
            sendPaymentLog(chargeId);
        }
        else
        {
            sendPaymentFailLog(chargeId);
        }
    }

    /// <summary>
    /// Only consume events that request logging and involve cash or coin produce a consume log.
    /// Other events are ignored.
    /// </summary>
    public void OnItemCountListener(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        if (!e.needSendLog)
            return;
        if (e.isConsume)
        {
            // 发送消费数据统计
            if (e.itemId == ItemID.CASH || e.itemId == ItemID.COIN)
            {
                // The event count is negated for the cost, e.g. nums -30 is sent as 30.
                sendConsumeLog(- e.nums, (int)e.itemId);
            }
        }
        else
        {
        }

    }

    void OnStartGameListener(object sender, GameEvent evt) // 监听游戏开始事件
    {
    }


    void OnPageChangeEvent(string from,string to,string mark)
    {
        SendPageLog(true, from, to, mark);
        
    }


    /// <summary>
    /// Opens a Java-side log of the given type by its enum int value. Field setters called
    /// afterwards fill it until SendLog with the same type.
    /// </summary>
    void InitLog(SDKLogType type)
    {
        if (mLogJavaCls != null)
            mLogJavaCls.CallStatic("initLogT", (int)type);
    }
    /// <summary>
    /// Passes the name "OnSendLogResult" as the result callback; that method's body is empty.
    /// </summary>
    void SendLog(SDKLogType type)
    {
        if (mLogJavaCls != null)
            mLogJavaCls.CallStatic("sendLogT", (int)type, "OnSendLogResult");
    }
    void OnSendLogResult(string result)
    {

    }
    /// <summary>
    /// In game it returns "player_lvl_pet_lvl_road_lvl_rider_lvl_gamePlayType", with -1 levels for
    /// absent parts. Outside a game it describes the saved intent instead.
    /// </summary>
    string parseHeroId(bool isGaming)
    {
        if (isGaming)
        {
            int rider = -1, snowboard = -1;
            int player = -1, pet = -1;
            int player_lvl = -1, pet_lvl = -1, road_lvl = -1, rider_lvl = -1, snb_lvl = -1;
            int road = -1;
            rider = GameDataManager.getCurrentRiderId();
            snowboard = GameDataManager.getCurrentSnowboardId();
            player = GameDataManager.getCurrentRoleId();
            road = GameDataManager.getVali(G_DataType.CUBE_COUNT, false);
            pet = GameDataManager.getCurrentPetId();
            player_lvl = ItemManager.instance.GetItem(player).Level;
            if (pet > 0)
            {
                pet_lvl = ItemManager.instance.GetItem(pet).Level;
            }

            if (rider > 0)
            {
                rider_lvl = ItemManager.instance.GetItem(rider).Level;
            }
            if (road > 0)
            {
                road_lvl = ItemManager.instance.GetItem(road).Level;
            }
            if (snowboard > 0)
            {
                snb_lvl = ItemManager.instance.GetItem(snowboard).Level;
            }

            // A snowboard fills the rider slot when no rider is equipped. For example, player 101
            // at level 3, pet 0, road 0, rider 0 and snowboard 55 at level 2 in play type 1 give
            // "101_3_0_-1_0_-1_55_2_1".
            if (snowboard > 0 && rider <= 0)
            {
                rider = snowboard;
                rider_lvl = snb_lvl;
            }

            return player + "_" + player_lvl + "_" + pet + "_" + pet_lvl + "_" + road + "_" + road_lvl + "_" + rider + "_" + rider_lvl + "_" + GameDataManager.getVali(G_DataType.GAMEPLAYTYPE, false);

        }

        {
            // Reached only when isGaming is false, since the branch above always returns. It uses
            // the intent's type, item and level, with two fixed 0 fields.
            if (curPayLog == null)
            {
                Debug.LogError("没有设置当前消费/重新信息的目的");
                return "";
            }

            string extra = ""+curPayLog.type+"_"+curPayLog.itemId+"_"+curPayLog.level+"_"+0 + "_"+0 +
                "_" + GameDataManager.getVali(G_DataType.GAMEPLAYTYPE, false);
            
            return extra;
        }
    }
    /// <summary>
    /// Returns -1 when there is no LVL item and 0 before level mode is entered; otherwise it
    /// returns the LVL count plus one, e.g. a count of 4 gives 5.
    /// </summary>
    int MaxLevel
    {
        get
        {
            int maxLevel = -1;
            if (ItemManager.instance.GetItem(ItemID.LVL) == null)
            {
                return maxLevel;
            }
            maxLevel = 0;
            if (GameDataManager.HasEnterLevelMode)
            {
                maxLevel = ItemManager.instance.GetItem(ItemID.LVL).Count + 1;
            }
            return maxLevel;
        }
    }
    int CurLevel
    {
        get
        {
            if(GameDataManager.CurrentGaming)
                return GameDataManager.getVali(G_DataType.STARTCUBENUM, false) ;
            return -9999;
        }
    }
    /// <summary>
    /// The three overloads are the same except for the parameter type chosen for the JNI call. Each
    /// catches and logs failures by method name, so one bad setter does not stop the rest of the
    /// log from being sent.
    /// </summary>
    void CallMethod(string method, string param)
    {
        if (mLogJavaCls != null)
        {
            try
            {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("调用日志方法(string) :: " + method + " 发生了错误。" + (ex == null ? "" : ex.Message));
            }
        }
    }
    void CallMethod(string method, int param)
    {
        if (mLogJavaCls != null)
        {
            try
            {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("调用日志方法(int) :: " + method + " 发生了错误。" + (ex == null ? "" : ex.Message));
            }
        }
    }
    void CallMethod(string method, float param)
    {
        if (mLogJavaCls != null)
        {
            try
            {
                mLogJavaCls.CallStatic(method, param);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("调用日志方法(float) :: " + method + " 发生了错误。" + (ex == null ? "" : ex.Message));
            }
        }
    }
}

/// <summary>
/// The int values are what InitLog and SendLog pass to Java. Members after the second count up from
/// 2, so 产出日志 is 6, 死亡日志 is 7 and 界面展示日志 is 13.
/// </summary>
public enum SDKLogType
{
    启动界面 = 1,
    角色面板展示 = 2,    			
    宠物面板展示 ,		
    胜利面板 ,		   	
    死亡面板 ,
    产出日志 ,
    死亡日志 ,
    消费日志 ,
    计费日志 ,
    临时日志 ,
    页面跳转日志 ,
    点击日志 ,
    界面展示日志 ,
    测试日志 
}
