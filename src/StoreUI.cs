using UnityEngine;

public class StoreUI : MonoBehaviour
{
    public const string Name = "StorePanel";
    public static StoreUI instance;

    void Awake()
    {
        instance = this;
    }

    public void RefreshNewPlayerGif()
    {
        throw new System.NotImplementedException();
    }

    public void RefreshPreferenceGift()
    {
        throw new System.NotImplementedException();
    }

    public void ShowCoinAnim()
    {
        throw new System.NotImplementedException();
    }
}
