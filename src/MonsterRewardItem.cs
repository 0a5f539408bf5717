using UnityEngine;

public class MonsterRewardItem : MonoBehaviour
{
    public int itemid;
    public int count;
    public bool isHide;
    public float aniTime = 1f;

    // The item hides itself when its animation ends, so GameRunUI can reuse it.
    public void StartAni()
    {
        isHide = false;
        Invoke("HideAni", aniTime);
    }

    void HideAni()
    {
        isHide = true;
        gameObject.SetActive(false);
    }
}
