/*
 * Opens and closes the "RewardItemsShowPanel" panel by name through UIManager.
 */
using System.Collections.Generic;

public static class RewardItemsShowPanel
{
    public const string Name = "RewardItemsShowPanel";

    public static void Show(List<Item> items, EnterRewardShowFrom from)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
