using UnityEngine;

/// <summary>
/// The card shown for level-difficulty and VIP offers; isGet and cardBuy mark it as obtained and bought.
/// </summary>
public class PushCardUI : MonoBehaviour
{
    public GameObject isGet;
    public GameObject cardBuy;

    void Awake()
    {
        isGet = new GameObject("IsGet");
        isGet.transform.parent = transform;
        cardBuy = new GameObject("CardBuy");
        cardBuy.transform.parent = transform;
    }

    public void RefreshCard(PushMessage pushMessage)
    {
        isGet.SetActive(false);
        cardBuy.SetActive(false);
    }

    public void ShowIsGet()
    {
        isGet.SetActive(true);
    }

    public void ShowCardBuy()
    {
        cardBuy.SetActive(true);
    }
}
