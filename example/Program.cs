// The start: does the host's part for the start scene (creates its objects with the game's own
// components, fills the main panel's widget fields as its layout would), runs its first frames
// through the engine stand-in and prints what the game did.
using System;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        BuildStartScene();
        for (int frame = 0; frame < 10; frame++)
        {
            Time.Step(0.2f);
        }
        Report();
    }

    // The start scene's objects; the main panel is shown after the first frame, as the menu does.
    public static GameObject[] BuildStartScene()
    {
        // The build's scenes, indexed by GameModel; the start scene is "Menu".
        Application.levelNames = new string[] { "Game", "Endless", "Daluandou", "LevelModel", "Activity", "Menu", "BossEndless", "MazeEndless" };
        Application.LoadLevel((int)SceneIndex.SceneIndex_Start);
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIManager>();

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<AldeniaManager>();
        managers.AddComponent<LogPageManager>();
        managers.AddComponent<ActiveValueManager>();
        managers.AddComponent<RoleWeaponManager>();
        managers.AddComponent<DataController>();
        managers.AddComponent<LTUIInterface>();
        PetModelManager pets = managers.AddComponent<PetModelManager>();
        pets.m_PetModels = new GameObject[0];
        pets.isLoadLocal = true;
        GameObject start = new GameObject("Start");
        start.AddComponent<StartSceneCtrl>();

        GameObject mainPanel = new GameObject("MainPanel");
        mainPanel.SetActive(false);
        mainPanel.transform.parent = uiRoot.transform;
        MainUI mainUI = mainPanel.AddComponent<MainUI>();
        FillWidgets(mainUI);
        mainUI.newActivitySprite.mainTexture = new Texture2D(1, 1);

        Time.Step(0.1f);
        UIManager.instance.ShowPanel("MainPanel");
        return new GameObject[] { uiRoot, managers, start };
    }

    static void Report()
    {
        Console.WriteLine("Items on this start:");
        foreach (int id in new int[] { (int)ItemID.JewelContain, 100, 1100, 1101, 1102, 1103, 1104, 1105 })
        {
            Item item = ItemManager.instance.GetItem(id);
            Console.WriteLine("  item " + id + ": count " + item.Count + ", level " + item.Level);
        }
        Console.WriteLine("Times entered: " + PlayerUtils.GetInt("enter_times"));
        Console.WriteLine("Pets: " + PetManager.SharedPetManager().GetPetCount() + ", roles: " + RoleManager.instance.GetRoleCount() + ", role weapons: " + RoleWeaponManager.instance.RoleWeaponCount);
        Console.WriteLine("Activity points today: " + ActiveValueManager.instance.ActiveValue);
        GameObject top = UIManager.instance.GetTopPanel();
        Console.WriteLine("Top panel: " + (top == null ? "none" : top.name));
        Console.WriteLine("Music: " + (MusicManager.instance.IsMusicOn ? "on" : "off"));
        foreach (string tip in UIManager.instance.alertTips)
        {
            Console.WriteLine("Tip: " + tip);
        }
    }

    // Each widget field of a panel gets an object of its own under the panel, as its layout holds.
    public static T FillWidgets<T>(T panel) where T : Component
    {
        foreach (FieldInfo f in panel.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(panel) != null || (f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType)))
                continue;
            GameObject go = new GameObject(f.Name);
            go.transform.parent = panel.transform;
            f.SetValue(panel, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(Transform) ? go.transform : (object)go.AddComponent(f.FieldType));
        }
        return panel;
    }
}
