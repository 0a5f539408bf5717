/// <summary>
/// An empty class that UIAssistToolsManager stores as its interface object.
/// </summary>
public class UIAssistInf
{
}
