using UnityEngine;

public class MonsterTypeManager : MonoBehaviour
{
    public static MonsterTypeManager instance;
    public bool ShowSnowEffect;

    void Awake()
    {
        instance = this;
    }

    public MonsterModelConfig GetMonsterConfig()
    {
        throw new System.NotImplementedException();
    }

    public MonsterModelType GetMonsterModelType()
    {
        throw new System.NotImplementedException();
    }
}
