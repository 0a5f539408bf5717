using UnityEngine;

public class UI_ModelLevelGamePanel : MonoBehaviour
{
    public static UI_ModelLevelGamePanel instance;

    public ModelLevelGameMessage message;
    public UISlider catchSlider;
    public UILabel catchLabel;
    public UISlider bossBlood;
    public GameObject normalModel;
    public GameObject towerModel;
    int catchStartDistance;

    void Awake()
    {
        instance = this;
    }

    // The first distance reported is where the chase starts; the bar fills as the distance shrinks.
    public void SetCatchProcess(int distance)
    {
        if (catchStartDistance <= 0) catchStartDistance = distance;
        catchSlider.value = 1f - (float)distance / catchStartDistance;
        catchLabel.text = distance + "米";
    }

    public void SetBossBlood(float curBlood, float maxBlood)
    {
        bossBlood.value = curBlood / maxBlood;
    }

    public void HideNormalModel()
    {
        normalModel.SetActive(false);
    }

    // The level's target turns to the player's own defence: the tower part replaces the normal one.
    public void ChangeTarget()
    {
        normalModel.SetActive(false);
        towerModel.SetActive(true);
    }
}
