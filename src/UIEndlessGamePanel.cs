/*
 * Drives the endless mode HUD through the last awakened instance: the boss health bar, the hurt
 * number, the reward marker, the electric part counters and chests dropped over world points,
 * while the static Show and Hide go through UIManager.
 */
using UnityEngine;

public class UIEndlessGamePanel : MonoBehaviour
{
    public const string Name = "UIEndlessGamePanel";
    public static UIEndlessGamePanel instance;

    public GameObject rewardPos;
    public UISlider bossHealth;
    public UILabel hurtLabel;
    public GameObject chestPrefab;
    // One counter for each electric part, pick ids 7 to 11.
    public UILabel[] collectLabels;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    public bool IsRewardPosVisible()
    {
        return rewardPos.activeSelf;
    }

    public void ShowRewardPos(bool isShow)
    {
        rewardPos.SetActive(isShow);
    }

    public void UpdateBossHealth(float curHealth, float maxHealth)
    {
        // A maxHealth of zero gives Infinity or NaN here rather than an exception.
        bossHealth.value = curHealth / maxHealth;
    }

    public void ShowBossHurtInfo(BossHurtInfo hurtInfo)
    {
        hurtLabel.text = "-" + hurtInfo.hurt;
        hurtLabel.color = hurtInfo.isCrit ? Color.red : Color.yellow;
    }

    // The chest appears over the world point, mapped to the panel as GameRunUI maps screen points.
    public void GenerateChest(Vector3 worldPos)
    {
        GameObject chest = NGUITools.AddChild(gameObject, chestPrefab);
        Vector3 screen = Camera.main.WorldToScreenPoint(worldPos);
        // Maps the point to a 1280-high virtual screen centred on the origin: on a 720 by 1280
        // screen the scale is 1, so the point (360, 640) lands at (0, 0).
        float scale = 1280f / Screen.height;
        chest.transform.localPosition = new Vector3((screen.x - Screen.width * 0.5f) * scale, screen.y * scale - 640, 0f);
    }

    public void RefreshCollectPart(PickUpTypeExtend type, int num)
    {
        // ElectricItem1 maps to label 0, so the array needs one label for each electric type from
        // it upward.
        collectLabels[(int)type - (int)PickUpTypeExtend.ElectricItem1].text = num.ToString();
    }
}
