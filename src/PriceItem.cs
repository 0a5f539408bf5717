using UnityEngine;

// The price widget: the currency icon and the amount (money prices show the amount in yuan).
public class PriceItem : MonoBehaviour
{
    public UISprite priceIcon;
    public UILabel priceNum;

    public void Refresh(PayPrice price)
    {
        priceIcon.gameObject.SetActive(price.payType == PayType.COIN);
        if (price.payType == PayType.COIN)
        {
            priceIcon.spriteName = ItemManager.instance.GetItem(price.itemId).spriteName;
            priceNum.text = price.payNum.ToString();
        }
        else
        {
            priceNum.text = price.payNum + "元";
        }
    }

    public void Refresh(ShopTypeId priceId)
    {
        Refresh(PayTools.GetPrice(priceId));
    }
}
