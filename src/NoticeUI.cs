using System;

// The notice dialog: content and the answer callback of the latest Show stay here for the panel.
public static class NoticeUI
{
    public const string Name = "NoticeUI";
    public static string content;
    public static Action<bool> callback;

    public static void Show(string message, Action<bool> onResult = null, PayConfigItem payConfig = null, bool showCancel = true, int depth = 0, string okText = "确定")
    {
        content = message;
        callback = onResult;
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
