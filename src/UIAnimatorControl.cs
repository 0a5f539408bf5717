using UnityEngine;

// Role models are art outside these scripts: the select animation is only logged.
public class UIAnimatorControl : MonoBehaviour
{
    public void PlaySelect(int roleIndex, bool arg1, bool arg2, bool arg3)
    {
        Debug.Log("UIAnimatorControl.PlaySelect " + roleIndex);
    }
}
