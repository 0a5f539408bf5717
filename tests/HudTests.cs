using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The run panel (GameRunUI) as a level shows it: the start scene, the weapon manager of the game
// scene, and the panel under the UI root with a widget for each of its fields.
public abstract class HudTest : GameTest, IDisposable
{
    protected GameRunUI ui;
    protected StringWriter log;
    static readonly Dictionary<string, Type[]> prefabs = new Dictionary<string, Type[]>
    {
        { "killSpritePrefab", new[] { typeof(UISprite) } }, { "comboRewardPrefab", new[] { typeof(UISprite) } },
        { "CoinNumPrefab", new[] { typeof(UILabel), typeof(CostCoinNum) } }, { "bulletDemage", new[] { typeof(UILabel) } },
        { "monsterPropPrefab", new[] { typeof(UISprite), typeof(MonsterRewardItem) } }, { "coinChangeLabel", new[] { typeof(UILabel) } },
    };

    protected GameRunUI OpenRunPanel(int task = -1, int channel = 1, GameModel model = GameModel.NormalType, int roleId = 100)
    {
        Time.timeScale = 1;
        MakeStartScene();
        Make("Game", typeof(RoleWeaponManager));
        Frames(2);
        GameDataManager.setVal(G_DataType.ROLE, roleId);
        GameDataManager.setVal(G_DataType.CurrentTaskIndex, task);
        GameDataManager.setVal(G_DataType.CurrentChannel, channel);
        GameDataManager.CurrentGaming = true;
        LTUIInterface.instance.gameModel = model;
        GameObject panel = new GameObject("GameRunPanel");
        panel.SetActive(false);
        panel.transform.parent = UIManager.instance.transform;
        ui = panel.AddComponent<GameRunUI>();
        Fill(ui);
        Fill(ui.mGuidUI);
        for (int i = 1; i <= 5; i++)
            Child(ui.Hearts, "heart" + i).AddComponent<UISprite>();
        ui.towerAlertObj.AddComponent<TweenPosition>();
        ui.towerAlertObj.AddComponent<TweenPosition>();
        ui.coinBox.AddComponent<TweenPosition>();
        ui.TowerSkills = new TowerProperties { MissileCD = 4, MonsterMissileCD = 2, SuperBombCD = 5, SuperShieldCD = 6 };
        Fill(ui.TowerSkills);
        ui.waveWaitTime = new[] { 3, 5 };
        ui.killSpriteName = new[] { "kill1", "kill2" };
        log = new StringWriter();
        Console.SetOut(log);
        UIManager.instance.ShowPanel("GameRunPanel");
        Frames(1);
        return ui;
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    // Every empty widget field gets an object of its own under the panel (eight for an array).
    void Fill(object target)
    {
        Transform root = ui.transform;
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (f.GetValue(target) != null || (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) || t == typeof(Camera))
                continue;
            Array array = Array.CreateInstance(t, f.FieldType.IsArray ? 8 : 1);
            for (int i = 0; i < array.Length; i++)
            {
                GameObject go = Child(root, f.Name);
                Type[] parts;
                if (prefabs.TryGetValue(f.Name, out parts))
                    foreach (Type p in parts) go.AddComponent(p);
                array.SetValue(t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t), i);
            }
            f.SetValue(target, f.FieldType.IsArray ? array : array.GetValue(0));
        }
    }

    protected string Log { get { return log.ToString(); } }

    void IDisposable.Dispose()
    {
        File.AppendAllText("/tmp/hudlog.txt", "=== " + GetType().Name + "\n" + log);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        GameDataManager.CurrentGaming = false;
        GameRunUI.gameIsPause = false;
        Time.timeScale = 1;
        Input.touchCount = 0;
        Dispose();
    }
}

public class HudRunTests : HudTest
{
    [Fact]
    public void EnteringARunFillsTheHud()
    {
        OpenRunPanel();
        Assert.DoesNotContain("[Exception]", Log);
        Assert.Equal("0", ui.killMonsterLabel.text);
    }
}
