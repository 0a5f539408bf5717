using UnityEngine;

// One digit wheel: it rolls one digit per frame toward targetNum; MoveToNum jumps there at once.
public class RotateNumAni : MonoBehaviour
{
    public int targetNum;
    public int curNum;

    public void MoveToNum(int num)
    {
        targetNum = num;
        curNum = num;
    }

    void Update()
    {
        if (curNum != targetNum)
        {
            curNum = (curNum + 1) % 10;
        }
    }
}
