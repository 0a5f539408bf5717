using UnityEngine;

// A prop button of the run panel: using the prop starts its CD (the time the prop lasts), shown by
// the logo's fill going down to empty.
public class PropItem
{
    public ItemID itemId;
    public PropType type;
    public UISprite spLogo;
    public UILabel labPropNum;
    public bool isCDing;
    public float cdTime = 10f;
    float remainTime;

    public void Reset()
    {
        isCDing = false;
        spLogo.fillAmount = 0;
        labPropNum.text = ItemManager.instance.GetItem(itemId).Count.ToString();
    }

    public void StartCD()
    {
        isCDing = true;
        remainTime = cdTime;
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
        spLogo.fillAmount = remainTime / cdTime;
    }
}
