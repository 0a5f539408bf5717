using UnityEngine;

public class WeaponUI : MonoBehaviour
{
    public const string Name = "WeaponPanel";
    public static WeaponUI instance;
    public GameObject showPanel;
    static EnterWeaponFrom enterFrom;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int weaponId, PayPos pos, EnterWeaponFrom from, int depth)
    {
        enterFrom = from;
        UIManager.instance.ShowPanel(Name, depth);
    }

    // Closing the panel opened from a race hands the race back, with the HUD's weapon level refreshed.
    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
        if (enterFrom != EnterWeaponFrom.Game)
            return;
        GameRunUI.gameIsPause = false;
        LTUIInterface.instance.ResumeGame();
        GameRunUI.instance.UpdateWeaponLevel();
    }
}
