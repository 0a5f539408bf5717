// Stand-in for the vendor iOS SDK objects (IOSSDKManager, IOSPaymentManager): no alert answered, no video watched, nothing restored unless a test says so.
using System;

public class IOSSDKManager
{
    static IOSSDKManager _instance;
    public static IOSSDKManager instance { get { if (_instance == null) _instance = new IOSSDKManager(); return _instance; } }

    public void GetMailPage() { }
    // The open alert's answer ("0" for the first button); only a test presses it.
    public Action<string> onAlertButton;
    public void ShowIOSAlertView(string title, string message, string okText, string cancelText, Action<string> onButton) { onAlertButton = onButton; }
    // Ads show nothing: where the SDK would report the video's end; only a test reports it.
    public Action<bool> onVideoFinished;
    public void PlayVideo(int type, int param1, int param2, Action<bool> onFinished) { onVideoFinished = onFinished; }
}

public class IOSPaymentManager
{
    static IOSPaymentManager _instance;
    public static IOSPaymentManager instance { get { if (_instance == null) _instance = new IOSPaymentManager(); return _instance; } }

    // Where the store would report each restored product; only a test reports one.
    public Action<bool, int, string> onRestored;
    public void restoreCompletedTransactions(Action<bool, int, string> onRestored) { this.onRestored = onRestored; }
}
