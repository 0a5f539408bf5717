using UnityEngine;

public class PropItem
{
    public ItemID itemId;
    public PropType type;
    public UISprite spLogo;
    public UILabel labPropNum;
    public bool isCDing;

    public void Reset()
    {
        isCDing = false;
        spLogo.fillAmount = 0;
        labPropNum.text = ItemManager.instance.GetItem(itemId).Count.ToString();
    }

    public void Update(float deltaTime)
    {
        throw new System.NotImplementedException();
    }
}
