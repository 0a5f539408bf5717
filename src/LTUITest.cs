using UnityEngine;

// The models the menu shows: the selected role's model, and a boat per role level.
public class LTUITest
{
    static LTUITest _instance;
    public static LTUITest instance { get { if (_instance == null) _instance = new LTUITest(); return _instance; } }

    public GameObject GetMaxRoleModel()
    {
        return RoleManager.instance.getRoleModel(LTUIInterface.instance.GetSelectedRoleId());
    }

    public GameObject GetBoatModelByLevel(int level)
    {
        return Object.Instantiate(Resources.Load("Boat/Boat_" + level)) as GameObject;
    }
}
