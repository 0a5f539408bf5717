/*
 * Registers the last awakened panel as instance for other code to reach.
 */
using UnityEngine;

public class UIKillBeastPanel : MonoBehaviour
{
    public static UIKillBeastPanel instance;

    void Awake()
    {
        instance = this;
    }
}
