using UnityEngine;

// Weapon models are art outside these scripts: the weapon's animation is only logged.
public class WeaponDriver : MonoBehaviour
{
    public void PlayAni(int weaponId)
    {
        Debug.Log("WeaponDriver.PlayAni " + weaponId);
    }
}
