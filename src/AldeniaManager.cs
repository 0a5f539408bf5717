/*
 * Stores itself in the static instance field when it wakes, creates an AldeniaSDK, then finds or
 * adds a LogSender on the same object and initializes it; RegisterUIInf keeps one UIInf.
 */
using GMGSDK;
using UnityEngine;

public class AldeniaManager : MonoBehaviour
{
    public static AldeniaManager instance;
    public AldeniaSDK aldeniaSDK;
    public LogSender logSender;
    public UIInf mUIInf;

    void Awake()
    {
        instance = this;
        aldeniaSDK = new AldeniaSDK();
        logSender = GetComponent<LogSender>();
        if (logSender == null)
            logSender = gameObject.AddComponent<LogSender>();
        logSender.Initialize();
    }

    public void RegisterUIInf(UIInf inf)
    {
        mUIInf = inf;
    }
}
