using UnityEngine;

public class UIRedPaperPanel : MonoBehaviour
{
    public static UIRedPaperPanel instance;

    void Awake()
    {
        instance = this;
    }
}
