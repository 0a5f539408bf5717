/*
 * Shows offers that trade a stack of one item for another. Each time the panel is enabled, it
 * parses exchangeConfig into modelArr and fills the matching entry of items with counts, a
 * progress bar, names and sprites. A click reads the offer index from the button name, checks the
 * held count and moves the items through ItemManager.
 */
using System;
using UnityEngine;
using OpenEgg;

public class ExchangePanelUI : MonoBehaviour {

    public static ExchangePanelUI instance;

    public GameObject[] items;
    public GameObject goodsReward;
    /// <summary>
    /// Each entry is "exchangeItemId|debrisItemId|required|repeatable"; for example, "20|51|10|1"
    /// trades 10 of item 51 for one item 20 and may be repeated.
    /// </summary>
    private string[] exchangeConfig = new string[] {
        20+"|"+51+"|10|1",
        3+"|"+52+"|10|1",
        21+"|"+53+"|10|1",
    };
    public ExchangeModel[] modelArr;
    string [] strs;
    public UIScrollView scrollView;


    
    /// <summary>
    /// Rebuilt on every OnEnable, so the models hold fresh Item lookups; items needs at least as
    /// many entries as the config.
    /// </summary>
    void parseConfig()
    {
        modelArr = new ExchangeModel[exchangeConfig.Length];
        for (int i = 0; i < exchangeConfig.Length; i++)
        {
            strs = exchangeConfig[i].Split("|"[0]);
            ExchangeModel model = new ExchangeModel();
            model.exchangeItem=GetItemById(strs[0]);
            model.debrisItem=GetItemById(strs[1]);
            model.exchangeNum = int.Parse(strs[2]);
            model.isExchangeAgain = int.Parse(strs[3]) == 1;
            modelArr[i] = model;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        goodsReward.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
        scrollView.ResetPosition();
        parseConfig();
        SetData();
    }

    void Update()
    {
    }

    void SetData()
    {
        for (int i = 0; i < modelArr.Length; i++)
        {
            ExchangeModel model = modelArr[i];
            int curNum = model.debrisItem.Count;
            UILabel exchangeNum = items[i].transform.FindChild("Text/numLabel").GetComponent<UILabel>();
            exchangeNum.text = curNum + "/"+ model.exchangeNum;

            UISprite pBar = items[i].transform.Find("ProgressBar/foreground").GetComponent<UISprite>();
            // The fill is the held count over the required count; for example, 7 of 10 gives 0.7.
            pBar.fillAmount = curNum * 1.0f / model.exchangeNum;
            items[i].transform.Find("Label").GetComponent<UILabel>().text = model.exchangeItem.name;
            items[i].transform.Find("icon").GetComponent<UISprite>().spriteName = model.exchangeItem.spriteName;
            items[i].transform.Find("Sprite").GetComponent<UISprite>().spriteName = model.debrisItem.spriteName;
            items[i].transform.Find("icon").GetComponent<UISprite>().MakePixelPerfect();
        }
    }


    void OnClickButton(GameObject button)
    {
        Debug.Log(button.name);
        // The characters from index 6 on are read as a 1-based index, so a name such as "Button2"
        // selects modelArr[1]; a name without digits there makes int.Parse throw.
        int index = int.Parse(button.name.Substring(6));
        ExchangeModel model = modelArr[index - 1];
        if (model.debrisItem.Count < model.exchangeNum)
        {
            UIManager.instance.showAlertTip(model.debrisItem.name+"不足!");
            return;
        }
        // A repeatable exchange takes the required count, gives one exchange item and refreshes
        // the labels. Otherwise only the cost is taken, and a role is unlocked when the required
        // count is 50 or 80.
        if (model.isExchangeAgain)
        {
            ItemManager.instance.AddItem(model.debrisItem.itemId, -model.exchangeNum);
            ItemManager.instance.AddItem(model.exchangeItem.itemId, 1);
            SetData();
            UIManager.instance.showAlertTip("兑换" + model.exchangeItem.name + "成功!");
        }
        else
        {
            ItemManager.instance.AddItem(model.debrisItem.itemId, -model.exchangeNum);
            if(model.exchangeNum == 50)
            LTUIInterface.instance.UnlockRole(1,false);
            if (model.exchangeNum == 80)
                LTUIInterface.instance.UnlockRole(2,false);
            UIManager.instance.showAlertTip("兑换" + model.exchangeItem.name + "成功!");
        }
    }

    void OnClose()
    {
        UIManager.instance.HidePanel("ExchangePanel");
    }

    public void OnGoodsReward()
    {
        UIManager.instance.ShowPanel("ToyExchangePanel", 0);
    }

    int GetItemNum(string itemID)
    {
        return 10;
    }

    Item GetItemById(string itemID)
    {
        return ItemManager.instance.GetItem(int.Parse(itemID));
    }

}
