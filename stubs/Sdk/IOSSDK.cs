// Stand-in for the vendor iOS SDK objects (IOSSDKManager, IOSPaymentManager): no-ops, nothing restored.
using System;

public class IOSSDKManager
{
    static IOSSDKManager _instance;
    public static IOSSDKManager instance { get { if (_instance == null) _instance = new IOSSDKManager(); return _instance; } }

    public void GetMailPage() { }
    public void ShowIOSAlertView(string title, string message, string okText, string cancelText, Action<string> onButton) { }
}

public class IOSPaymentManager
{
    static IOSPaymentManager _instance;
    public static IOSPaymentManager instance { get { if (_instance == null) _instance = new IOSPaymentManager(); return _instance; } }

    public void restoreCompletedTransactions(Action<bool, int, string> onRestored) { }
}
