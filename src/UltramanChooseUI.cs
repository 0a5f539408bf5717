public static class UltramanChooseUI
{
    public const string Name = "UltramanChooseUI";

    public static void Show(int isRight, int leftRoleId, int rightRoleId, System.Action<int, int> callback)
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
