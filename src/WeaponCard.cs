/*
 * Shows a role weapon's original buff damage, converted to text, in its label.
 */
using UnityEngine;

public class WeaponCard : MonoBehaviour {

    public UILabel WeaponDamage;

    public void Show(int WeaponId)
    {
      WeaponDamage.text = RoleWeaponManager.instance.GetOriginBuffDamage(WeaponId) + "";
    }

}
