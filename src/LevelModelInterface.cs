/// <summary>
/// Bridges the level mode's UI to the game. Each method forwards to a single manager or panel:
/// LTUIInterface for scene and page changes, ModelLevelManager for offers, IosFreeVideoManager for
/// videos and UIManager for panels.
/// </summary>
public class LevelModelInterface
{
    public void EnterModelLevel()
    {
        LTUIInterface.instance.GoToLevelModelScene();
    }

    // The level's offers come from the level table; null when it has no offer at index, or offers a
    // difficulty already bought (ModelLevelManager.BuyCurLvelDegree).
    public PushMessage GetPushMessage(int levelId, int index)
    {
        System.Collections.Generic.List<PushMessage> messages = ModelLevelManager.instance.getModelLevelShowMessage(levelId).pushMessages;
        // An index past the list's end yields null instead of throwing; e.g. with two offers,
        // index 2 gives null.
        PushMessage message = index < messages.Count ? messages[index] : null;
        if (message != null && message.pushType == PushType.levelDgeree && PlayerUtils.GetInt("ModelLevelDegree" + message.itemIdOrDegree, 0) == 1)
            return null;
        return message;
    }

    public bool IsIos()
    {
        return DataController.IsIos;
    }

    public void PlayVideo(int type, int param1, int param2, CallBack_Void callBack)
    {
        // The int type is cast to IosVideoType, and callBack runs only when the video reports
        // success, so a failed video calls nothing.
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
        UIManager.instance.ShowPanel("PushOneKeyPanel");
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
