public class AdditionManager
{
    static AdditionManager _instance;
    public static AdditionManager instance { get { if (_instance == null) _instance = new AdditionManager(); return _instance; } }

    public float GetCoinPercentAddition()
    {
        throw new System.NotImplementedException();
    }

    public void AddVipCoinAddition(ref float add, bool isGameEnd)
    {
        throw new System.NotImplementedException();
    }

    public float GetScorePercentAddition()
    {
        throw new System.NotImplementedException();
    }

    public void AddVipScoreAddition(ref float add, bool isGameEnd)
    {
        throw new System.NotImplementedException();
    }
}
