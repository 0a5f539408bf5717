/*
 * Weighted prize draw; the last awakened component is kept in instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryUI : MonoBehaviour
{
    public static LotteryUI instance;

    void Awake()
    {
        instance = this;
    }

    // One draw from the lottery table by weight: the prize is granted and shown.
    public void OnStart()
    {
        int total = 0;
        foreach (LotteryItem item in DataController.lotteryItems) total += item.weight;
        // Picks an int in [0, total), then subtracts each weight in turn until roll drops below
        // zero; e.g. weights 3 and 1 give total 4, rolls 0 to 2 win the first prize and 3 wins the
        // second.
        int roll = Random.Range(0, total);
        foreach (LotteryItem prize in DataController.lotteryItems)
        {
            roll -= prize.weight;
            if (roll >= 0) continue;
            ItemManager.instance.AddItem(prize.itemId, prize.count);
            RewardItemsShowPanel.Show(new List<Item> { ItemManager.instance.CloneItem(prize.itemId, prize.count) }, EnterRewardShowFrom.normal);
            return;
        }
    }
}
