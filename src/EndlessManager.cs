/*
 * Answers endless-mode offer questions from ItemManager counts. It chooses which chest gift to
 * offer from the LevelChestGiftConfig list, which is loaded once when the single instance is first
 * created. It also reports whether two gift items were bought and whether DataController wants the
 * validate UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessManager
{
    static EndlessManager _instance;
    public static EndlessManager instance
    {
        get
        {
            if (_instance == null) _instance = new EndlessManager();
            return _instance;
        }
    }

    List<LevelChestGiftConfig> chestGifts = new List<LevelChestGiftConfig>();

    EndlessManager()
    {
        FileUtil.loadConfig("LevelChestGiftConfig", ref chestGifts);
    }

    // Each bought chest gift moves the offer on to the next one, up to the last.
    public int LevelChestGiftIndex
    {
        // Example: with 3 gift configs, a count of 0 gives index 0, a count of 1 gives 1, and a
        // count of 5 stays at 2.
        get { return Mathf.Min(ItemManager.instance.GetItem((int)SpecialItemID.购买游戏内宝箱礼包).Count, chestGifts.Count - 1); }
    }

    public bool IsGet2RMBGift
    {
        get { return ItemManager.instance.GetItem((int)SpecialItemID.超值礼包_2元礼包).Count > 0; }
    }

    public LevelChestGiftConfig GetChestGiftCfg(int index)
    {
        return chestGifts[index];
    }

    // Offered until it is bought.
    public bool IsShowSpeedUpGift()
    {
        return ItemManager.instance.GetItem((int)SpecialItemID.购买加速带倒计时礼包).Count <= 0;
    }

    public bool IsShowValidateUI()
    {
        return DataController.instance.UseValidateUI();
    }
}
