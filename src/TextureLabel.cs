using UnityEngine;

// A damage number in the level: shown for showTime seconds, then hidden for LTUIInterface to reuse.
public class TextureLabel : MonoBehaviour
{
    public bool isHiden;
    public string content;
    public float showTime = 1f;

    public void ShowContent(string content)
    {
        this.content = content;
        isHiden = false;
        CancelInvoke("HideContent");
        Invoke("HideContent", showTime);
    }

    void HideContent()
    {
        isHiden = true;
        gameObject.SetActive(false);
    }
}
