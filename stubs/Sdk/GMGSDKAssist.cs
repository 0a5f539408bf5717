// Stand-in for the vendor SDK helpers GMGSDKAssist (video ads: none) and SDKUIController (legal buttons: none).
using System;

public static class GMGSDKAssist
{
    public static bool isAdsOpen() { return false; }
    public static void AndroidPlayVideo(int videoType, int a, int b, Action<bool> onFinished) { }
}

public static class SDKUIController
{
    public static void AddLegalButtonChannels(object channel) { }
}
