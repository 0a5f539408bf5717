using System.Collections.Generic;
using UnityEngine;

public class LotteryUI : MonoBehaviour
{
    public static LotteryUI instance;

    void Awake()
    {
        instance = this;
    }

    // One draw from the lottery table: the item is granted and shown.
    public void OnStart()
    {
        LotteryItem prize = DataController.lotteryItems[Random.Range(0, DataController.lotteryItems.Count)];
        ItemManager.instance.AddItem(prize.itemId, prize.count);
        RewardItemsShowPanel.Show(new List<Item> { ItemManager.instance.CloneItem(prize.itemId, prize.count) }, EnterRewardShowFrom.normal);
    }
}
