using System;
using System.Collections.Generic;

// Real-money purchases go to the billing SDK (paymentSdk): the registered start listener hears each
// start; onPayResult and the registered callback get each result, NoticType.SUCCESS when paid and
// NoticType.OUT_AND_OTHER when not.
public class PaymentManager
{
    static PaymentManager _instance;
    public static PaymentManager instance { get { if (_instance == null) _instance = new PaymentManager(); return _instance; } }

    public PaymentSdk paymentSdk = new PaymentSdk();
    public Action<int, int, int, bool> onPayResult;
    OnPaymentCallBackImpl paymentCallBack;
    OnCostCurrencyListenerImpl costCurrencyCallback;
    OnStartPayListenerImp startPayListener;
    List<chargeConfig> chargeConfigs = new List<chargeConfig>();

    PaymentManager()
    {
        FileUtil.loadConfig("ChargeConfig", ref chargeConfigs);
    }

    public void RegisterCallBack(OnPaymentCallBackImpl callBack)
    {
        paymentCallBack = callBack;
    }

    public void RegisterCostCurrencyCallback(OnCostCurrencyListenerImpl callBack)
    {
        costCurrencyCallback = callBack;
    }

    public void SetPaymentListener(OnStartPayListenerImp listener)
    {
        startPayListener = listener;
    }

    public void PayMoney(int requestCode, int chargeId, float money, string desc, Action<bool> result)
    {
        if (startPayListener != null)
            startPayListener.OnStartPay();
        paymentSdk.Pay(chargeId, money, desc, paid =>
        {
            if (paid)
            {
                PlayerUtils.Save("ChargeCount", getChargeCount() + 1);
                PlayerUtils.Save("NearChargeId", chargeId);
            }
            result(paid);
            int resultCode = (int)(paid ? NoticType.SUCCESS : NoticType.OUT_AND_OTHER);
            if (onPayResult != null)
                onPayResult(requestCode, resultCode, chargeId, paid);
            if (paymentCallBack != null)
                paymentCallBack.OnPayResult(requestCode, resultCode, chargeId, paid);
        });
    }

    // Buys count of the item at the item's own price; result gets (bought, price id, count).
    public void StartBuyItem(int requestCode, int itemId, int count, CallBack_Void_BII result)
    {
        Item item = ItemManager.instance.GetItem(itemId);
        PayTools.Pay(requestCode, item.price, count + "个" + item.name, paid =>
        {
            if (paid)
                ItemManager.instance.AddItem(itemId, count);
            result(paid, item.price, count);
        });
    }

    // Evolves the pet to its top at the pet's one-key evolution price.
    public void StartOneUpgrade(int requestCode, int itemId, CallBack_Void_BII result)
    {
        int priceId = PetManager.SharedPetManager().GetPetAttribute(itemId).GetOneKeyEvoPrice();
        PayTools.Pay(requestCode, priceId, ItemManager.instance.GetItem(itemId).name, paid => result(paid, priceId, 1));
    }

    // The evolve tip's real-money choice, paid at the tip's price; the tip applies it when paid.
    public void StartUpgrade(int requestCode, int targetLevel, int petId)
    {
        PayConfigItem config = EvolveTipUI.GetInstance().payConfig;
        PayMoney(requestCode, config.id, config.priceInMoney, PetManager.SharedPetManager().GetPetItem(petId).name + "升到" + targetLevel + "级",
            paid => EvolveTipUI.GetInstance().OnBuyPayResult(paid, targetLevel, petId));
    }

    public int getChargeCount()
    {
        return PlayerUtils.GetInt("ChargeCount", 0);
    }

    public chargeConfig getChargeItem(int chargeId)
    {
        return chargeConfigs.Find(config => config.chargeId == chargeId);
    }

    public chargeConfig getChargeConfig(ChargeType type, ShopItemID itemId, int count)
    {
        return chargeConfigs.Find(config => config.type == type && config.itemId == (int)itemId && config.count == count);
    }

    // What the last paid charge gives; null before any paid charge of the charge table.
    public ChargeItemContent getNearChargeItemContent()
    {
        chargeConfig config = getChargeItem(PlayerUtils.GetInt("NearChargeId", -1));
        if (config == null)
            return null;
        ChargeItemContent content = new ChargeItemContent();
        content.itemId = config.itemId;
        content.count = config.count;
        return content;
    }

    // Whether the platform SDK wants the charge shown with its money price.
    public bool IsNeedShowChargeGiftUI(bool isGift)
    {
        return AldeniaManager.instance.aldeniaSDK.UseValidateUI(isGift);
    }
}
