using UnityEngine;

// A prop button of the run panel: using the prop starts its CD (the time the prop lasts, lengthened by
// the current role's prop time property), shown by the logo's fill going down to empty.
public class PropItem
{
    public ItemID itemId;
    public PropType type;
    public UISprite spLogo;
    public UILabel labPropNum;
    public bool isCDing;
    public float cdTime = 10f;
    float remainTime;
    float totalTime;

    public void Reset()
    {
        isCDing = false;
        spLogo.fillAmount = 0;
        labPropNum.text = ItemManager.instance.GetItem(itemId).Count.ToString();
    }

    public void StartCD()
    {
        isCDing = true;
        totalTime = remainTime = cdTime * (1f + RolePropertyManager.instance.GetRoleProperty(GameDataManager.getCurrentRoleId()).GetPropertyAdd((int)RolePropertyType.PropTimeAdd));
        spLogo.fillAmount = 1;
    }

    public void Update(float deltaTime)
    {
        remainTime -= deltaTime;
        if (remainTime <= 0)
        {
            Reset();
            return;
        }
        spLogo.fillAmount = remainTime / totalTime;
    }
}
