/*
 * Writes a cost into this object's UILabel, so 50 shows as "-50".
 */
using UnityEngine;

public class CostCoinNum : MonoBehaviour
{
    public void ShowCostNum(int num)
    {
        GetComponent<UILabel>().text = "-" + num;
    }
}
