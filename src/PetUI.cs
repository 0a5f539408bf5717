/// <summary>
/// Shows and hides the pet panel by its name through UIManager.
/// </summary>
public static class PetUI
{
    public const string Name = "PetUI";

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
