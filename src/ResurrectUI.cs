using UnityEngine;

public class ResurrectUI : MonoBehaviour
{
    public static ResurrectUI instance;

    void Awake()
    {
        instance = this;
    }

    public void RefreshPush()
    {
        throw new System.NotImplementedException();
    }
}
