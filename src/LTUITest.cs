using UnityEngine;

public class LTUITest
{
    static LTUITest _instance;
    public static LTUITest instance { get { if (_instance == null) _instance = new LTUITest(); return _instance; } }

    public GameObject GetMaxRoleModel()
    {
        throw new System.NotImplementedException();
    }

    public GameObject GetBoatModelByLevel(int level)
    {
        throw new System.NotImplementedException();
    }
}
