using UnityEngine;

public class UIEndlessGamePanel : MonoBehaviour
{
    public const string Name = "UIEndlessGamePanel";
    public static UIEndlessGamePanel instance;

    public GameObject rewardPos;
    public UISlider bossHealth;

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
        bossHealth.value = curHealth / maxHealth;
    }

    public void ShowBossHurtInfo(BossHurtInfo hurtInfo)
    {
        throw new System.NotImplementedException();
    }

    public void GenerateChest(Vector3 worldPos)
    {
        throw new System.NotImplementedException();
    }

    public void RefreshCollectPart(PickUpTypeExtend type, int num)
    {
        throw new System.NotImplementedException();
    }
}
