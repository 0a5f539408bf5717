/*
 * Pay first turns the price id into a PayPrice with GetPrice. It then either hands a money price
 * to PaymentManager.PayMoney or spends the currency item, topping it up through
 * PaymentManager.StartBuyItem and retrying. BuyItem and UpgradeMaxLevel wrap Pay, apply the item
 * grant or level only after a paid result, and then forward the result when a callback was given.
 */
using System;

// A price id names a PayConfig entry: a coin or diamond price is spent from the items (buying the
// missing currency first when short), a money price goes to the billing SDK.
public static class PayTools
{
    public static PayPrice GetPrice(int priceId)
    {
        // An id missing from PayConfig gives null here, so every price id passed in must exist in
        // the table.
        PayConfigItem config = PayConfigManager.getPayConfig(priceId);
        PayPrice price = new PayPrice();
        price.lessBuyNum = config.priceInLess;
        // Coin wins over diamond: an entry with both prices is charged in coins, and one with
        // neither becomes a money price.
        if (config.priceInCoin > 0)
        {
            price.payType = PayType.COIN;
            price.itemId = (int)ItemID.Coin;
            price.payNum = config.priceInCoin;
        }
        else if (config.priceInDiamond > 0)
        {
            price.payType = PayType.COIN;
            price.itemId = (int)ItemID.Diamond;
            price.payNum = config.priceInDiamond;
        }
        else
        {
            price.payType = PayType.RMB;
            price.itemId = -1;
            // The money amount is truncated to int here, e.g. 6.5 becomes 6, while Pay charges the
            // config's float.
            price.payNum = (int)config.priceInMoney;
        }
        return price;
    }

    public static PayPrice GetPrice(ShopTypeId priceId)
    {
        return GetPrice((int)priceId);
    }

    public static void Pay(int requestCode, int priceId, string desc, Action<bool> result)
    {
        PayPrice price = GetPrice(priceId);
        if (price.payType == PayType.RMB)
        {
            PaymentManager.instance.PayMoney(requestCode, priceId, PayConfigManager.getPayConfig(priceId).priceInMoney, desc, result);
        }
        else if (ItemManager.instance.UseItem(price.itemId, price.payNum))
        {
            result(true);
        }
        else
        {
            // Buys lessBuyNum of the missing currency at its own price, then retries the whole
            // Pay; e.g. with 500 coins needed and 1000 bought, the retry spends 500, while a
            // failed buy answers false.
            PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, (bought, cid, num) =>
            {
                if (bought)
                    Pay(requestCode, priceId, desc, result);
                else
                    result(false);
            });
        }
    }

    public static void BuyItem(int itemId, int priceId, int count, PayPos pos, Action<bool> result = null)
    {
        Pay(-1, priceId, count + "个" + ItemManager.instance.GetItem(itemId).name, paid =>
        {
            if (paid)
                ItemManager.instance.AddItem(itemId, count);
            if (result != null)
                result(paid);
        });
    }

    public static void BuyItem(ShopItemID itemId, ShopTypeId priceId, int count, PayPos pos, Action<bool> result)
    {
        BuyItem((int)itemId, (int)priceId, count, pos, result);
    }

    public static void UpgradeItem(string itemId, int priceId, int targetLevel, PayPos pos, Action<bool> result)
    {
        UpgradeMaxLevel(itemId, targetLevel, priceId, result);
    }

    public static void UpgradeMaxLevel(string itemId, int targetLevel, int priceId, Action<bool> result)
    {
        UpgradeMaxLevel(int.Parse(itemId), targetLevel, priceId, result);
    }

    public static void UpgradeMaxLevel(int itemId, int targetLevel, int priceId, Action<bool> result = null)
    {
        Pay(-1, priceId, ItemManager.instance.GetItem(itemId).name + "升到" + targetLevel + "级", paid =>
        {
            if (paid)
                ItemManager.instance.UpgradeItemTo(itemId, targetLevel);
            if (result != null)
                result(paid);
        });
    }
}
