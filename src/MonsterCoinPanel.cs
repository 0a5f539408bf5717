public static class MonsterCoinPanel
{
    public const string Name = "MonsterCoinPanel";

    public static void Show(int count)
    {
        UIManager.instance.ShowPanel(Name);
    }
}
