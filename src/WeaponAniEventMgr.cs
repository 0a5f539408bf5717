/*
 * Forwards to the weapon gift panel's card animation, so UIWeaponGiftPanel.instance must already
 * be set.
 */
using UnityEngine;

public class WeaponAniEventMgr : MonoBehaviour {

    public void PlayWeaponGiftAni()
    {
        UIWeaponGiftPanel.instance.PlayCardsAni();
    }
}
