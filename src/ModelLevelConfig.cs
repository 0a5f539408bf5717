public class ModelLevelConfig
{
    public int levelNumber;
    public int maxPhysical;
    public int recoverSeconds;
    public string[] typeNames;
}
