using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartRunsTheManagersAndGrantsTheFirstItems()
    {
        MakeStartScene();
        Frames(15);

        Assert.Same(DataController.instance, Object.FindObjectOfType<DataController>());
        Assert.NotNull(AldeniaManager.instance.logSender);
        Assert.Same(DataController.instance, AldeniaManager.instance.mUIInf);
        Assert.Equal(1, PlayerUtils.GetInt("enter_times"));
        Assert.Equal(10, ItemManager.instance.GetItem((int)ItemID.JewelContain).Count);
        Assert.Equal(1, ItemManager.instance.GetItem(100).Count);
        for (int id = 1100; id <= 1105; id++)
            Assert.Equal(1, ItemManager.instance.GetItem(id).Level);
        Assert.True(PetManager.SharedPetManager().GetPetCount() > 0);
    }
}
