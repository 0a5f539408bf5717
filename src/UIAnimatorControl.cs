using UnityEngine;

public class UIAnimatorControl : MonoBehaviour
{
    public void PlaySelect(int roleIndex, bool arg1, bool arg2, bool arg3)
    {
        throw new System.NotImplementedException();
    }
}
