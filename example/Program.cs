// The start: does the host's part for the start scene (creates its objects with the game's own
// components), runs its first frames through the engine stand-in and prints what the game did.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIManager>();

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<AldeniaManager>();
        managers.AddComponent<DataController>();
        managers.AddComponent<LTUIInterface>();

        for (int frame = 0; frame < 10; frame++)
        {
            Time.Step(0.2f);
        }

        Console.WriteLine("Items on this start:");
        foreach (int id in new int[] { (int)ItemID.JewelContain, 100, 1100, 1101, 1102, 1103, 1104, 1105 })
        {
            Item item = ItemManager.instance.GetItem(id);
            Console.WriteLine("  " + (ItemID)id + " (" + id + "): count " + item.Count + ", level " + item.Level);
        }
        Console.WriteLine("Times entered: " + PlayerUtils.GetInt("enter_times"));
        Console.WriteLine("Pets: " + PetManager.SharedPetManager().GetPetCount() + ", roles: " + RoleManager.instance.GetRoleCount());
        GameObject top = UIManager.instance.GetTopPanel();
        Console.WriteLine("Top panel: " + (top == null ? "none" : top.name));
        foreach (string tip in UIManager.instance.alertTips)
        {
            Console.WriteLine("Tip: " + tip);
        }
    }
}
