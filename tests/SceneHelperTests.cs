/*
 * Checks small scene components one at a time: each test builds a GameObject with the component
 * through Make, then advances frames with Frames or captures log text with Output, and asserts
 * what the component changed. Carriage returns are stripped from captured log text before
 * comparison, so the expected strings hold under either line-ending convention.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneHelperTests : GameTest
{
    [Fact]
    public void GameObjectOnEnableLogsOnEnableAndOnDisable()
    {
        GameObject go = null;
        // go is assigned inside the lambda so that the object created while output is captured can
        // be toggled in the next step; creating it logs OnEnable once.
        Assert.Equal("[Error] OnEnable\n", Output(() => go = Make("fx", typeof(GameObjectOnEnable))).Replace("\r", ""));
        // Disabling and then re-enabling must log both events, in that order, each at error level.
        Assert.Equal("[Error] OnDisable\n[Error] OnEnable\n", Output(() => { go.SetActive(false); go.SetActive(true); }).Replace("\r", ""));
    }

    [Fact]
    public void RenderBeyondParentSetsItsQueue100AboveItsParents()
    {
        GameObject parent = Make("parent", typeof(MeshRenderer));
        // The parent's queue is fixed at 3000 before the child exists, so the expected child value
        // 3100 is 3000 + 100, and the parent must keep 3000.
        parent.renderer.material.renderQueue = 3000;
        GameObject child = Make("child", typeof(MeshRenderer), typeof(RenderBeyondParent));
        child.transform.parent = parent.transform;
        // One frame lets the child's component read its parent's queue after reparenting.
        Frames(1);
        Assert.Equal(3100, child.renderer.material.renderQueue);
        Assert.Equal(3000, parent.renderer.material.renderQueue);
    }

    [Fact]
    public void RenderQueueSetterAppliesItsQueueOnAwakeAndWhenItChanges()
    {
        GameObject own = Make("own", typeof(MeshRenderer), typeof(RenderQueueSetter));
        // No frame has run yet, so the queue of 3100 must have been applied during Awake, when
        // Make added the component.
        Assert.Equal(3100, own.renderer.material.renderQueue);
        own.GetComponent<RenderQueueSetter>().renderQueue = 3200;
        // A changed queue is picked up on the next frame, not at the moment of assignment.
        Frames(1);
        Assert.Equal(3200, own.renderer.material.renderQueue);

        Material shared = new Material((Shader)null);
        GameObject other = Make("other", typeof(MeshRenderer));
        other.renderer.sharedMaterial = shared;
        GameObject go = Make("shared", typeof(MeshRenderer));
        go.renderer.sharedMaterial = shared;
        // The object is made inactive before AddComponent so Unity defers Awake until
        // SetActive(true); that lets shareMatrial and renderQueue be set before the component
        // first applies them.
        go.SetActive(false);
        RenderQueueSetter setter = go.AddComponent<RenderQueueSetter>();
        setter.shareMatrial = true;
        setter.renderQueue = 3300;
        go.SetActive(true);
        // Reading the other renderer shows that the write went to the shared material and not to a
        // per-renderer copy.
        Assert.Equal(3300, other.renderer.sharedMaterial.renderQueue);
        setter.renderQueue = 3400;
        Frames(1);
        Assert.Equal(3400, other.renderer.sharedMaterial.renderQueue);
    }

    [Fact]
    public void SkillEffectCloseDeactivatesItsObjectDisableTimeAfterEachEnable()
    {
        GameObject go = Make("effect", typeof(SkillEffectClose));
        go.GetComponent<SkillEffectClose>().DisableTime = 0.5f;
        // With DisableTime 0.5 the object is still active after four frames and inactive after two
        // more, so the timeout falls between them.
        Frames(4);
        Assert.True(go.activeSelf);
        Frames(2);
        Assert.False(go.activeSelf);

        // Re-enabling restarts the countdown, so the same four-then-two frame pattern must hold
        // again.
        go.SetActive(true);
        Frames(4);
        Assert.True(go.activeSelf);
        Frames(2);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void TestPanelAddsAndMultipliesItsColoursEachFrameAndShowResultLogsThem()
    {
        TestPanel panel = Make("panel", typeof(TestPanel)).GetComponent<TestPanel>();
        panel.ambientColor = new Color(0.5f, 0.25f, 0f, 1f);
        panel.emissiveColor = new Color(0.5f, 1f, 0.5f, 1f);
        Frames(1);
        // The add result is the per-channel sum (0.5+0.5, 0.25+1, 0+0.5, 1+1) = (1, 1.25, 0.5, 2);
        // powResultColor is that sum squared per channel, e.g. 1.25 × 1.25 = 1.5625.
        Assert.Equal(new Color(1f, 1.25f, 0.5f, 2f), panel.addResultColor);
        Assert.Equal(new Color(1f, 1.5625f, 0.25f, 4f), panel.powResultColor);
        panel.emissiveColor = new Color(0f, 0f, 0f, 0f);
        Frames(1);
        // With emissive zeroed the sum is the ambient colour itself, so squaring it gives (0.25,
        // 0.0625, 0, 1).
        Assert.Equal(new Color(0.25f, 0.0625f, 0f, 1f), panel.powResultColor);

        // ShowResult is non-public and is reached through reflection; the expected text
        // concatenates floats instead of writing literals, so it follows the current culture's
        // number format.
        string log = Output(() => typeof(TestPanel).GetMethod("ShowResult", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, null));
        Assert.Equal("[Log] addResult is" + 0.5f + "   " + 0.25f + "   0   1   \n[Log] powResultColor is" + 0.25f + "   " + 0.0625f + "   0   1   \n", log.Replace("\r", ""));
    }

    [Fact]
    public void InspectorTestFieldsCarryTheirUniNameLabels()
    {
        // DeclaredOnly limits the check to fields InspectorTest declares itself, so inherited
        // public fields need no label.
        foreach (FieldInfo f in typeof(InspectorTest).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            Assert.NotNull(f.GetCustomAttribute<UniNameAttribute>());
        Assert.Equal("int类型", typeof(InspectorTest).GetField("intVal").GetCustomAttribute<UniNameAttribute>().name);
        Assert.Equal("enum类型", typeof(InspectorTest).GetField("enumVal").GetCustomAttribute<UniNameAttribute>().name);
        Assert.Equal("类2", typeof(InsTest).GetField("insTest2").GetCustomAttribute<UniNameAttribute>().name);
        Assert.Equal("类1", typeof(InsTest2).GetField("a3").GetCustomAttribute<UniNameAttribute>().name);
    }
}
