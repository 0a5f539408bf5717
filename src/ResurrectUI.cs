using UnityEngine;

public class ResurrectUI : MonoBehaviour
{
    public static ResurrectUI instance;
    public GameObject newPlayerGiftPush;

    void Awake()
    {
        instance = this;
    }

    // The new-player gift is pushed here until the player has it.
    public void RefreshPush()
    {
        newPlayerGiftPush.SetActive(!LTUIInterface.instance.IsGetNewPlayerGift());
    }
}
