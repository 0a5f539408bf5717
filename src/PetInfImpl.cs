/*
 * Implements the pet system's PetInf interface on top of the game's own UI, payment and skill
 * data. Coin and diamond requests open the store, and payment results are routed back to the pet
 * system's callback. Skill names and cooldowns are looked up through LTUIInterface.mInf. StartPay
 * and OnPayResult share the stored callback and the onPayResult subscription, which OnPayResult
 * always clears, so each subscription serves one result.
 */
using UnityEngine;
using PetSystem;

public class PetInfImpl : PetInf
{
    private CallBack_Void callback;

    public void AddCoin() {
        // The store opens 500 above the current top depth so it draws over the pet panel that
        // requested it.
        UIManager.instance.ShowPanel("StorePanel", LTUIInterface.instance.GetTopDepth()+500);
    }

    public void AddDiamond() {
        UIManager.instance.ShowPanel("StorePanel", LTUIInterface.instance.GetTopDepth() + 500);
    }

    public void StartPay(PetPayReason reason, int itemId, int num, CallBack_Void callBack) {
        // Stores the callback and subscribes to payment results; the handler later unsubscribes
        // itself.
        callback = callBack;
        PaymentManager.instance.onPayResult += OnPayResult;
    }

    public void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData)
    {
        if (resultCode == (int)RESULT_CODE.RESULT_OK)
        {
            // The callback runs only for a successful result with a request code from 170 to 220
            // inclusive; for example, 180 runs it and 221 does not.
            if (requestCode >= 170 && requestCode <= 220)
            {
                if (callback != null)
                {
                    callback();
                }
                BuyDiamondUI.Hide();
                BuyCoinUI.Hide();
            }
        }
        // The callback is cleared and the handler unsubscribed on every result, whether it
        // succeeded or not.
        callback = null;
        PaymentManager.instance.onPayResult -= OnPayResult;
    }

    /// <summary>
    /// 根据相应id，获得技能名称，这是专门给宠物的技能系统使用的
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public string GetSkillName(int skillId)
    {
        int itemId = LTUIInterface.instance.mInf.getSkillItemId(skillId);
        // An id of zero or less means no skill item, which yields an empty name.
        if (itemId > 0)
        {
            Item item = ItemManager.instance.GetItem(itemId);
            return item.name;
        }
        return "";
    }

    public float GetSkillCDTime(int petid, int evoLevel)
    {
        return LTUIInterface.instance.mInf.GetSkillCDTime(petid, evoLevel);

    }

    public void ShowNoticeUI(string message, int itemId, int depth)
    {
        // A positive item id shows the notice with that item's logo.
        if (itemId <= 0)
        {
            NoticeUI.Show(message, depth:depth);
        }
        else
        {
            NoticeLogoUI.Show(message, itemId, depth: depth);
        }
    }

    public void PlayDanChouEnd() {
    }

    public void PlaySelectPet(int petId) {
    }

    public void PlayTenChouStart() {        
    }
}
