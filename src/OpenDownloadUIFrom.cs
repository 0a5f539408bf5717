/// <summary>
/// Origin of the download UI, with a single member worth 0.
/// </summary>
public enum OpenDownloadUIFrom
{
    默认,
}
