using UnityEngine;

public class UI_ModelLevelGamePanel : MonoBehaviour
{
    public static UI_ModelLevelGamePanel instance;

    public ModelLevelGameMessage message;

    void Awake()
    {
        instance = this;
    }

    public void SetCatchProcess(int distance)
    {
        throw new System.NotImplementedException();
    }

    public void SetBossBlood(float curBlood, float maxBlood)
    {
        throw new System.NotImplementedException();
    }

    public void HideNormalModel()
    {
        throw new System.NotImplementedException();
    }

    public void ChangeTarget()
    {
        throw new System.NotImplementedException();
    }
}
