/*
 * Lazily created singleton that owns one JoymengSDK made with it and reads logSender from
 * AldeniaManager on every access.
 */
using JoymentSDK;

public class JoymengManager
{
    static JoymengManager _instance;
    public static JoymengManager instance { get { if (_instance == null) _instance = new JoymengManager(); return _instance; } }

    public JoymengSDK joymengSDK = new JoymengSDK();

    public LogSender logSender
    {
        get { return AldeniaManager.instance.logSender; }
    }
}
