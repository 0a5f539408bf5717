using UnityEngine;

public class DevieceLogManager
{
    static DevieceLogManager _instance;
    public static DevieceLogManager instance { get { if (_instance == null) _instance = new DevieceLogManager(); return _instance; } }

    // The device log server is not reachable here; the finish step is only logged.
    public void SendFinish()
    {
        Debug.Log("DevieceLog SendFinish");
    }
}
