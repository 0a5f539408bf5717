/// <summary>
/// Creates one ElectricManager on the first read of instance and returns that object afterwards.
/// </summary>
public class ElectricManager
{
    static ElectricManager _instance;
    public static ElectricManager instance { get { if (_instance == null) _instance = new ElectricManager(); return _instance; } }

    public void Initialize()
    {
    }
}
