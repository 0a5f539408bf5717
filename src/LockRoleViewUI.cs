// Answers its caller false when closed, or whether the locked role or pet was bought at its own price.
public static class LockRoleViewUI
{
    public const string Name = "LockRoleViewUI";
    static int lockedId;
    static System.Action<bool> onResult;

    public static void Show(int roleId, EnterLockRoleRrom from, int depth, System.Action<bool> callback)
    {
        lockedId = roleId;
        onResult = callback;
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Buy()
    {
        PaymentManager.instance.StartBuyItem(-1, lockedId, 1, (bought, priceId, count) => Answer(bought));
    }

    public static void Hide()
    {
        Answer(false);
    }

    static void Answer(bool result)
    {
        UIManager.instance.HidePanel(Name);
        System.Action<bool> callback = onResult;
        onResult = null;
        if (callback != null)
            callback(result);
    }
}
