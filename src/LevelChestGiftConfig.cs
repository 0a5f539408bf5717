public class LevelChestGiftConfig
{
    public int id;
}
