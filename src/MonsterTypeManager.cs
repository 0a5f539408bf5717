using UnityEngine;

public class MonsterTypeManager : MonoBehaviour
{
    public static MonsterTypeManager instance;
    public bool ShowSnowEffect;
    // The contest this scene runs, and the look of each contest by type.
    public MonsterModelType monsterModelType;
    public MonsterModelConfig[] monsterConfigs;

    void Awake()
    {
        instance = this;
    }

    public MonsterModelConfig GetMonsterConfig()
    {
        return monsterConfigs[(int)monsterModelType];
    }

    public MonsterModelType GetMonsterModelType()
    {
        return monsterModelType;
    }
}
