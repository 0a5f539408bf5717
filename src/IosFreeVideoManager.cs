using UnityEngine;

public static class IosFreeVideoManager
{
    // Ads show nothing, so the video never ends and the callback is not called.
    public static void PlayVideo(IosVideoType type, int param1, int param2, System.Action<bool> callback)
    {
        Debug.Log("IosFreeVideoManager.PlayVideo " + type);
    }
}
