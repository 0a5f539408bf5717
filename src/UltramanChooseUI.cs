public static class UltramanChooseUI
{
    public const string Name = "UltramanChooseUI";
    static int side;
    static System.Action<int, int> onChoose;

    public static void Show(int isRight, int leftRoleId, int rightRoleId, System.Action<int, int> callback)
    {
        side = isRight;
        onChoose = callback;
        UIManager.instance.ShowPanel(Name);
    }

    // The player's choice, handed back with the side it was chosen for.
    public static void Choose(int roleId)
    {
        Hide();
        onChoose(roleId, side);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
