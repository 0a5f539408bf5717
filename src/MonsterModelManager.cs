public class MonsterModelManager
{
    static MonsterModelManager _instance;
    public static MonsterModelManager instance { get { if (_instance == null) _instance = new MonsterModelManager(); return _instance; } }

    // Minutes played in the contest mode (GameRunUI adds one per minute).
    public int MonsterModelTime
    {
        get { return PlayerUtils.GetInt("MonsterModelTime", 0); }
        set { PlayerUtils.Save("MonsterModelTime", value); }
    }

    MonsterGloryConfig glory;

    MonsterModelManager()
    {
        FileUtil.loadConfig("MonsterGloryConfig", ref glory);
    }

    // The highest level whose minutes have been played, from 1.
    public int GetGloryLevel()
    {
        int level = 1;
        while (level < glory.minutes.Length && MonsterModelTime >= glory.minutes[level])
        {
            level++;
        }
        return level;
    }

    // Level 0 names the current level.
    public string GetGloryName(int level)
    {
        if (level <= 0)
        {
            level = GetGloryLevel();
        }
        return glory.names[level - 1];
    }

    // How far the minutes played are from this level to the next (1 at the top level).
    public float GetNextLvelProcess()
    {
        int level = GetGloryLevel();
        if (level == glory.minutes.Length)
        {
            return 1f;
        }
        int from = glory.minutes[level - 1];
        return (MonsterModelTime - from) / (float)(glory.minutes[level] - from);
    }
}
