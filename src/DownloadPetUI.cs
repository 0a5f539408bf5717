/// <summary>
/// Shows the DownloadPetPanel at a given depth, whether it is opened for a pet id or from an
/// OpenDownloadUIFrom source, and hides it by the same name.
/// </summary>
public static class DownloadPetUI
{
    public const string Name = "DownloadPetPanel";

    public static void Show(int petId, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Show(OpenDownloadUIFrom from, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }
}
