/*
 * Runs the full start scene built by Program.BuildStartScene and checks the state that its first
 * frames leave behind. Each test destroys every root object in a finally block, so a failed
 * assertion does not leave the scene's singletons behind for the next test.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheStartSceneRunsItsFirstFramesAndGrantsTheFirstItems()
    {
        GameObject[] scene = Program.BuildStartScene();
        try
        {
            // Fifteen frames give the startup sequence time to set up its managers and grant the
            // first-run items checked below.
            Frames(15, 0.2f);

            Assert.Same(DataController.instance, AldeniaManager.instance.mUIInf);
            Assert.NotNull(AldeniaManager.instance.logSender);
            Assert.Equal("MainPanel", UIManager.instance.GetTopPanel().name);
            Assert.Equal(1, PlayerUtils.GetInt("enter_times"));
            Assert.Equal(10, ItemManager.instance.GetItem((int)ItemID.JewelContain).Count);
            Assert.Equal(1, ItemManager.instance.GetItem(100).Count);
            for (int id = 1100; id <= 1105; id++)
                Assert.Equal(1, ItemManager.instance.GetItem(id).Level);
            Assert.True(PetManager.SharedPetManager().GetPetCount() > 0);
            Assert.Equal(7, RoleWeaponManager.instance.RoleWeaponCount);
            Assert.Equal(3, UIActivityManager.Instance.bannerPaths.Count);
        }
        finally
        {
            foreach (GameObject go in scene)
                Object.DestroyImmediate(go);
        }
    }

    [Fact]
    public void TheGameIsRowingOnlyInARace()
    {
        GameObject[] scene = Program.BuildStartScene();
        try
        {
            Assert.False(LTUIInterface.instance.IsRowing());
            LTUIInterface.instance.GotoGameScene();
            // A scene change completes over frames, so IsRowing is read only after three frames
            // following each goto.
            Frames(3);
            Assert.True(LTUIInterface.instance.IsRowing());
            LTUIInterface.instance.GotoMenuScene();
            Frames(3);
            Assert.False(LTUIInterface.instance.IsRowing());
        }
        finally
        {
            foreach (GameObject go in scene)
                Object.DestroyImmediate(go);
        }
    }
}
