using UnityEngine;

public class ItemDropMgr : MonoBehaviour
{
    public static ItemDropMgr instance;

    public int CardMinDistance;
    public int CardMaxDistance;

    void Awake()
    {
        instance = this;
    }

    public static void AddBox()
    {
        throw new System.NotImplementedException();
    }
}
