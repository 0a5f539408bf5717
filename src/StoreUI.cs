/*
 * Store panel component that sets itself as the static instance in Awake and toggles its gift
 * offers. The new-player gift stays visible until the player has it, and the preference gift until
 * it has been bought. ShowCoinAnim forwards to the assigned coin flash animation.
 */
using UnityEngine;

public class StoreUI : MonoBehaviour
{
    public const string Name = "StorePanel";
    public static StoreUI instance;
    public GameObject newPlayerGift;
    public GameObject preferenceGift;
    public CoinFlashAni coinFlashAni;

    void Awake()
    {
        instance = this;
    }

    public void RefreshNewPlayerGif()
    {
        newPlayerGift.SetActive(!LTUIInterface.instance.IsGetNewPlayerGift());
    }

    public void RefreshPreferenceGift()
    {
        preferenceGift.SetActive(!DataController.instance.IsPreferenceGiftBuy());
    }

    public void ShowCoinAnim()
    {
        coinFlashAni.ShowCoinAni();
    }
}
