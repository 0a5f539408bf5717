/*
 * MonoBehaviour that Awake publishes as the static instance; its Initialize does nothing.
 */
using UnityEngine;

public class PromotionManager : MonoBehaviour
{
    public static PromotionManager instance;

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
    }
}
