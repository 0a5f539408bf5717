using UnityEngine;

public class LotteryUI : MonoBehaviour
{
    public static LotteryUI instance;

    void Awake()
    {
        instance = this;
    }

    public void OnStart()
    {
        throw new System.NotImplementedException();
    }
}
