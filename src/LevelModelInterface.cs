public class LevelModelInterface
{
    public void EnterModelLevel()
    {
        LTUIInterface.instance.GoToLevelModelScene();
    }

    public PushMessage GetPushMessage(int levelId, int index)
    {
        throw new System.NotImplementedException();
    }

    public bool IsIos()
    {
        return DataController.IsIos;
    }

    public void PlayVideo(int type, int param1, int param2, CallBack_Void callBack)
    {
        IosFreeVideoManager.PlayVideo((IosVideoType)type, param1, param2, delegate(bool result)
        {
            if (result) callBack();
        });
    }

    public void PushPage(int pageId)
    {
        LTUIInterface.instance.UIOpenPageId(pageId);
    }

    public void ShowDownloadPetPanel(int petId, int depth)
    {
        DownloadPetUI.Show(petId, depth);
    }

    public void ShowPushOneKeyPanel(int itemId)
    {
        throw new System.NotImplementedException();
    }

    public void ShowRolePropertyUI()
    {
        UIManager.instance.ShowPanel("RolePropertyPanel");
    }

    public bool ShowValidateUI()
    {
        return DataController.instance.UseValidateUI();
    }
}
