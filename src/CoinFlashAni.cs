/*
 * Plays the coin flash by activating this component's game object.
 */
using UnityEngine;

public class CoinFlashAni : MonoBehaviour
{
    public void ShowCoinAni()
    {
        gameObject.SetActive(true);
    }
}
