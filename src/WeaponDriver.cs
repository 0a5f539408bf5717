using UnityEngine;

public class WeaponDriver : MonoBehaviour
{
    public void PlayAni(int weaponId)
    {
        throw new System.NotImplementedException();
    }
}
