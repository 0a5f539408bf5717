using UnityEngine;

public class ItemDropMgr : MonoBehaviour
{
    public static ItemDropMgr instance;

    public int CardMinDistance;
    public int CardMaxDistance;
    // Treasure boxes won in this run that are still to be dropped on the road.
    public int boxCount;

    void Awake()
    {
        instance = this;
    }

    public static void AddBox()
    {
        instance.boxCount++;
    }
}
