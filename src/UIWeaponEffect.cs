/*
 * Switches a weapon's effect objects on and off and records the state in ShowEffect. The couple
 * flag extends both calls to the second pair of objects, and showing turns the normal and imbue
 * effects on together.
 */
using UnityEngine;

public class UIWeaponEffect : MonoBehaviour {

    public GameObject NormalEffect;
    public GameObject NormalEffectCouple;
    public GameObject ImbueEffect;
    public GameObject ImbueEffectCouple;

    public  bool ShowEffect = false;

	public void HideAllEffect(bool couple)
	{
        ShowEffect = false;
	    NormalEffect.SetActive(false);
        ImbueEffect.SetActive(false);
	    if (couple)
	    {
	        NormalEffectCouple.SetActive(false);
	        ImbueEffectCouple.SetActive(false);
	    }
	}

    public void ShowImbueEffect(bool couple)
    {
        ShowEffect = true;
        NormalEffect.SetActive(true);
        ImbueEffect.SetActive(true);
        if (couple)
        {
            NormalEffectCouple.SetActive(true);
            ImbueEffectCouple.SetActive(true);
        }
    }
}
