using UnityEngine;

public class WeaponUI : MonoBehaviour
{
    public const string Name = "WeaponPanel";
    public static WeaponUI instance;
    public GameObject showPanel;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int weaponId, PayPos pos, EnterWeaponFrom from, int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);
    }
}
