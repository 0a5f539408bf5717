/// <summary>
/// Lazily created singleton whose Initialize does nothing.
/// </summary>
public class StoryManager
{
    static StoryManager _instance;
    public static StoryManager instance { get { if (_instance == null) _instance = new StoryManager(); return _instance; } }

    public void Initialize()
    {
    }
}
