public class MonsterModelConfig
{
    public string SliderSprite;
}
