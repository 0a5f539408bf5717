/*
 * Stores the last string passed to ShowContent; nothing else happens.
 */
using UnityEngine;

public class UI_SpriteLabel : MonoBehaviour
{
    public string content;

    public void ShowContent(string content)
    {
        this.content = content;
    }
}
