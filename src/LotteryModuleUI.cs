/*
 * Keeps the last awakened LotteryModuleUI in instance, which LotteryModuleManager.CanStart checks
 * for being open.
 */
using UnityEngine;

public class LotteryModuleUI : MonoBehaviour
{
    public const string Name = "LotteryModuleUI";
    public static LotteryModuleUI instance;

    void Awake()
    {
        instance = this;
    }
}
