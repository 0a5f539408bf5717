/*
 * Fills and drives the level-detail panel for the level in the public message field, which callers
 * must set before calling Flush. OnEnable sets the push panel, gift timer, iOS-only buttons and
 * buy-stamina button, and Flush then shows either the push panel or the info panel. Flush also
 * fills the stars, rewards and labels and re-arms the enter button, which clickEnterGameButton
 * uses to enter the level once. Awake caches the reward prefab and registers the singleton and the
 * event listeners that keep the upgrade count label current while the object is active.
 */
using UnityEngine;


/// <summary>
/// 关卡详情面板.
/// </summary>
public class UI_ModelLevelShowPanel : MonoBehaviour
{
    public const string Name = "ModelLevelShowPanel";
    public Transform[] starTargets;
    public UILabel targetLabel;
    public UILabel typeLabel;
    public UILabel levelName;
    public Transform probablyRewardGrid;
    public Transform[] starRewards;
    public UILabel vipLabel;
    public Transform vipRewardGrid;
    public TweenScale tweenScale;
    public TweenAlpha usePhysicalAlphaTween;
    public TweenPosition usePhysicalPositionTween;
    public UILabel usePhysicalPointLabel;
    public UISprite levelTypeIcon;
    /// <summary>
    /// Loaded once in Awake and used as the template for every reward grid entry that Flush builds.
    /// </summary>
    GameObject Reward_Item_Prefab;

    /// <summary>
    /// Set to true by Flush and back to false after a successful entry, so a second click cannot
    /// start the level twice before the panel hides.
    /// </summary>
    bool canClickEnterGameButton = false;

    public UI_CommonPushPanel pushPanel;
    public GameObject InformationPanel;
    public GameObject upgradeCountObj;
    public UILabel upgradeLabel;
    public GameObject spfinger;
    public GameObject vipPush;
    PushMessage pushMessage;

    
    #region 支持送礼和IOS关卡入口代码
    public GameObject objIosVideoBtn;//IOS播放视频按钮父物体
    public GameObject objShowVipBtn;//显示VIP按钮父物体
    public GameObject objVipTitle;//显示vip对应标题
    public GameObject objRewardLabel;//翻倍奖励父子物体
    public GameObject objBuyBtn ;//购买体力按钮
    /// <summary>
    /// 关卡详情面板启用时调用
    /// </summary>
    void OnEnable()
    {
        // Configures the shared push panel for this screen before Flush decides whether to show
        // it.
        pushPanel.Init(PayPos.ModelLevelInfor);
        //防止闪屏，不放在Show里执行
        Invoke("OpenGift", 0.1f);
        //支持送礼和IOS关卡入口代码 
        CheckIosHandle();

        // The buy-stamina button is hidden whenever ShowValidateUI returns true and shown
        // otherwise.
        if (ModelLevelUIController.ModelLevelImpl.ShowValidateUI())
            objBuyBtn.SetActive(false);
        else
        objBuyBtn.SetActive(true);
    }

    void OpenGift()
    {
        //推送礼包
        ModelLevelUIController.ModelLevelImpl.PushPage(8);
    }


    void OnClose()
    {
        ClosePanel();
    }



    void RefreshUpgradeCount()
    {
        int count = RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId()).GetOnekeyUpgradeCount();
        // A count of zero or less hides the badge entirely, so no "0" is ever shown.
        if (count <= 0)
        {
            upgradeCountObj.SetActive(false);
            return;
        }
        upgradeCountObj.SetActive(true);
        upgradeLabel.text = count + "";
    }


    public void Flush()
    {
        // Looks up a push message for this level's id. A non-null result replaces the whole info
        // panel with the push panel.
        pushMessage = ModelLevelUIController.ModelLevelImpl.GetPushMessage(message.id, 0);
        RefreshUpgradeCount();
        if (pushMessage != null)
        {
            InformationPanel.SetActive(false);
            pushPanel.gameObject.SetActive(true);
            pushPanel.pushMessage = pushMessage;
            pushPanel.ShowPushItemUI();

        }
        else
        {
            InformationPanel.SetActive(true);
            pushPanel.gameObject.SetActive(false);

            // Only hides the VIP push here. Nothing in this method turns it back on when
            // ShowValidateUI is false.
            if (ModelLevelUIController.ModelLevelImpl.ShowValidateUI())
            {
                vipPush.SetActive(false);
            }
        }


        canClickEnterGameButton = true;
        tweenScale.ResetToBeginning();
        tweenScale.enabled = true;

        // Assumes Star_Reward and starRewards have at least as many entries as starTargets. With
        // starNumber 2 and three targets, indices 0 and 1 get the first sprite and the "IsGet"
        // marker, and index 2 gets neither.
        for (int i = 0; i < starTargets.Length; i++)
        {
            starTargets[i].GetComponent<UISprite>().spriteName = (i < message.starNumber) ? "guanqia_star1" : "guanqia_star2";
            string text = string.Empty;
            foreach (Item item in message.Star_Reward[i])
            {
                // Builds count-then-name pairs separated by spaces. For example, an item with
                // Count 5 and name X adds "5X ".
                text += item.Count + item.name + " ";
            }
            starRewards[i].Find("RewardList").GetComponent<UILabel>().text = text;
            if (i < message.starNumber)
            {
                starRewards[i].Find("IsGet").gameObject.SetActive(true);
            }
            else
            {
                starRewards[i].Find("IsGet").gameObject.SetActive(false);
            }
        }
        targetLabel.text = message.target;
        levelName.text = message.levelName;
        typeLabel.text = ModelLevelManager.instance.GetTypeNmae((message.levelType));
        vipLabel.text = message.showVIPLevel;
        levelTypeIcon.spriteName = message.iconSprite;
        // MakePixelPerfect first gives the sprite its native size, so the next line can read the
        // true aspect ratio.
        levelTypeIcon.MakePixelPerfect();
        // Fixes the width at 100 and scales the height to keep the aspect ratio. A native size of
        // 50 by 80 gives a height of 80 / 50 * 100 = 160.
        levelTypeIcon.SetDimensions(100, (int)((float)levelTypeIcon.height / (float)levelTypeIcon.width * 100));




        // The grids are cleared before refilling, so repeated Flush calls do not stack duplicate
        // reward items.
        probablyRewardGrid.DeleteAllChild();
        probablyRewardGrid.AddItemToGrid(Reward_Item_Prefab, message.probablyRewardSpriteName);

        probablyRewardGrid.RefreshUIGrid();
        vipRewardGrid.DeleteAllChild();
        vipRewardGrid.AddItemToGridSetPosition(Reward_Item_Prefab, message.vipReward, false, 200);


        // The guide finger appears only when lastLevelIndex() is 1 and this panel shows level id
        // 1.
        if (ModelLevelManager.instance.lastLevelIndex() == 1 && message.id == 1)
        {
            spfinger.SetActive(true);
        }
        else
        {
            spfinger.SetActive(false);
        }



    }

    /// <summary>
    /// 进入游戏按钮点击处理.
    /// </summary>
    public void clickEnterGameButton()
    {
        if (!canClickEnterGameButton)
            return;

        // Entry checks live in enterGame. Any result other than the four handled here leaves the
        // panel open with no message.
        EnterGameResult result = ModelLevelManager.instance.enterGame();
        if (result == EnterGameResult.Success)
        {
            if (GameDataManager.getCurrentChannel() == GameChannel.Goapk)
            {
                SDKManager.instance.sdkInstance.ShowBannerAd(false);
                SDKManager.instance.sdkInstance.ShowInterstitialAd(false);
            }
            // Closing the entry gate before hiding the panels keeps repeated clicks during the
            // transition from re-entering.
            canClickEnterGameButton = false;
            UIManager.instance.HidePanel(Name, false);
            UIManager.instance.HidePanel(ModelLevel_Gamelevel.Name, false);
            showGamePanel();
        }
        else if (result == EnterGameResult.Last_Level_Not_Complete)
        {
            UIManager.instance.showAlertTip("上一关尚未通过，无法进入游戏！");
        }
        else if (result == EnterGameResult.Lock_Star)
        {
            UIManager.instance.showAlertTip("已获得星星数不足，无法开启本关卡！");
        }
        else if (result == EnterGameResult.Lock_Physical)
        {
            UIManager.instance.showAlertTip("体力不足，无法进入关卡！");
        }

    }

    void resetTween()
    {
        usePhysicalAlphaTween.ResetToBeginning();
        usePhysicalPositionTween.ResetToBeginning();
        // Shows the stamina cost as a negative number, for example "-5" when physicalPoint is 5.
        usePhysicalPointLabel.text = "-" + message.physicalPoint;
        usePhysicalAlphaTween.gameObject.SetActive(false);
        UIManager.instance.HidePanel(Name, false);
        UIManager.instance.HidePanel("ModelLevelListPanel", true);
        showGamePanel();
    }

    void showGamePanel()
    {
        ModelLevelUIController.ModelLevelImpl.EnterModelLevel();
    }

    /// <summary>
    /// 关闭关卡详情面板.
    /// </summary>
    public void ClosePanel()
    {
        UIManager.instance.HidePanel(Name, false);
    }


    /// <summary>
    /// 点击VIP奖励按钮
    /// </summary>
    public void OnClickShowVIPButton()
    {
        // Stops the open animation and forces full scale, so the VIP panel does not appear over a
        // half-scaled panel.
        tweenScale.enabled = false;
        tweenScale.transform.localScale = Vector3.one;
        UI_VIPShowPanel.Show();
    }

    public void ShowRolePropertyUI()
    {
        ModelLevelUIController.ModelLevelImpl.ShowRolePropertyUI();
    }

    public void OnItemCountChange(object sender, GameEvent evt)
    {
        // Events that arrive while the panel is hidden are dropped. Flush recomputes the count the
        // next time the panel is shown.
        if (!gameObject.activeSelf) return;

        ItemCountChangeEvent itemEvt = (ItemCountChangeEvent)evt;
        if (itemEvt.itemId == (ItemID)950)
        {
            RefreshUpgradeCount();
        }
        else
        {
            RefreshUpgradeCount();
        }
    }

    void Awake()
    {
        Reward_Item_Prefab = Resources.Load("UI/ModelLevelUIPrefab/ModelLevelUI_RewardItem") as GameObject;
        // The static instance property returns null until the first Awake runs.
        _instance = this;

        //监听角色属性变化事件
        GameEventDispatcher.addListener("RolePropertyUpgradeEvent",
            new OnGameEvent(OnRolePropertyUpgrade));
        GameEventDispatcher.addListener("ItemCountChangeEvent",
            new OnGameEvent(OnItemCountChange));
    }

    public void OnRolePropertyUpgrade(object sender, GameEvent evt)
    {
        if (gameObject.activeSelf)
        {
            RefreshUpgradeCount();
        }
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("RolePropertyUpgradeEvent",
            new OnGameEvent(OnRolePropertyUpgrade));
        GameEventDispatcher.removeListener("ItemCountChangeEvent",
            new OnGameEvent(OnItemCountChange));
    }

    public ModelLevelShowMessage message;
    static UI_ModelLevelShowPanel _instance;

    public static UI_ModelLevelShowPanel instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 是否显示VIP按钮
    /// </summary>
    void CheckIosHandle()
    {
        // On iOS the video button replaces the VIP button, VIP title and reward label, and the two
        // sets are never shown together.
        if (ModelLevelUIController.ModelLevelImpl.IsIos())
        {
            objIosVideoBtn.SetActive(true);
            objShowVipBtn.SetActive(false);
            objVipTitle.SetActive(false);
            objRewardLabel.SetActive(false);
        }
        else
        {
            objIosVideoBtn.SetActive(false);
            objShowVipBtn.SetActive(true);
            objVipTitle.SetActive(true);
            objRewardLabel.SetActive(true);
        }
    }

    /// <summary>
    /// IOS播放视频
    /// </summary>
    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "iOS视频按钮", "");
        // When the video callback fires, each item in vipReward is granted at its listed count. A
        // null list grants nothing.
        ModelLevelUIController.ModelLevelImpl.PlayVideo(-9, 0, 0, new CallBack_Void(delegate
        {
            if (message.vipReward != null)
            {
                int count = message.vipReward.Count;
                for (int i = 0; i < count; i++)
                {
                    Item item = message.vipReward[i];
                    ItemManager.instance.AddItem(item.itemId, item.Count);
                }
            }
        }));
    }
    #endregion

}
