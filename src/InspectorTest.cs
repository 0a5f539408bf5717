using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each public field is a distinct type that Unity serializes and shows on the component.
/// </summary>
public class InspectorTest : MonoBehaviour {

    [UniName("int类型")]
    public int intVal;

    [UniName("float类型")]
    public float floatVal;

    [UniName("bool类型")]
    public bool boolVal;

    [UniName("string类型")]
    public string stringVal;

    [UniName("color类型")]
    public Color colorVal;

    [UniName("gameObject物体")]
    public GameObject gameObjVal;

    [UniName("layerMask类型")]
    public LayerMask layerVal;

    [UniName("vector2类型")]
    public Vector2 v2Val;
    
    [UniName("vector3类型")]
    public Vector3 v3Val;

    [UniName("MonoBehaviour类型")]
    public InspectorTest insVal;

    [UniName("rect类型")]
    public Rect rectVal;

    [UniName("char类型")]
    public char charVal;

    [UniName("quaternion类型")]
    public Quaternion quatVal;

    [UniName("animation类型")]
    public Animation aniVal;

    [UniName("animationCurve类型")]
    public AnimationCurve aniCurveVal;

    /// <summary>
    /// Because InsTest is marked Serializable, Unity stores its fields inline as part of this
    /// component's data.
    /// </summary>
    [UniName("自定义类1")]
    public InsTest classVal;

    [UniName("int数组")]
    public int[] intArrVal;

    [UniName("InsTest数组")]
    public InsTest[] classArrVal;

    [UniName("intList数组")]
    public List<int> intListVal;

    [UniName("mesh类型")]
    public Mesh meshVal;

    [UniName("enum类型")]
    public EnumType enumVal = EnumType.type1;
}

[System.Serializable]
public class InsTest {
    [UniName("类1:string属性")]
    public string a;
    [UniName("类1:int属性")]
    public int b;
    [UniName("类2")]
    public InsTest2 insTest2;
}

[System.Serializable]
public class InsTest2 {
    [UniName("类2:int属性")]
    public int a2;
    [UniName("类2:int[]属性")]
    public int[] aa;
    [UniName("类2:vector3[]属性")]
    public Vector3[] v3; 
    /// <summary>
    /// InsTest2 holds an InsTest, which holds another InsTest2, so nested data forms an alternating
    /// chain.
    /// </summary>
    [UniName("类1")]
    public InsTest a3;
}


public enum EnumType {
    /// <summary>
    /// Saved data stores these numbers, so renumbering a member changes which member existing
    /// assets load as.
    /// </summary>
    type1 = 1212,
    type2 = 2121
}
