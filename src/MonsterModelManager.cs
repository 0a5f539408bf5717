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

    public int GetGloryLevel()
    {
        throw new System.NotImplementedException();
    }

    public string GetGloryName(int level)
    {
        throw new System.NotImplementedException();
    }

    public float GetNextLvelProcess()
    {
        throw new System.NotImplementedException();
    }
}
