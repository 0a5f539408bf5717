/*
 * Shows LTUIInterface's activity logos on the banner textures, with slot i taking logo i.
 */
using UnityEngine;

public class UIActivityListPanel : MonoBehaviour
{
    public static UIActivityListPanel instance;

    public UITexture[] bannerTextures;

    void Awake()
    {
        instance = this;
    }

    public void RefreshBannerTexture()
    {
        // Each banner slot needs a logo at its own index, or this loop throws.
        for (int i = 0; i < bannerTextures.Length; i++)
        {
            bannerTextures[i].mainTexture = LTUIInterface.instance.pkActivityLogos[i];
        }
    }
}
