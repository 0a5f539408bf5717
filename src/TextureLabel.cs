using UnityEngine;

public class TextureLabel : MonoBehaviour
{
    public bool isHiden;

    public void ShowContent(string content)
    {
        throw new System.NotImplementedException();
    }
}
