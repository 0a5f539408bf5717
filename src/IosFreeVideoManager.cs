using UnityEngine;

public static class IosFreeVideoManager
{
    // The iOS SDK plays the video and reports whether it was watched to the end.
    public static void PlayVideo(IosVideoType type, int param1, int param2, System.Action<bool> callback)
    {
        Debug.Log("IosFreeVideoManager.PlayVideo " + type);
        IOSSDKManager.instance.PlayVideo((int)type, param1, param2, callback);
    }
}
