/// <summary>
/// Per-contest look, serializable so Unity can store it in arrays; MonsterTypeManager picks one by
/// contest type.
/// </summary>
[System.Serializable]
public class MonsterModelConfig
{
    public string SliderSprite;
}
