public class EndlessManager
{
    static EndlessManager _instance;
    public static EndlessManager instance
    {
        get
        {
            if (_instance == null) _instance = new EndlessManager();
            return _instance;
        }
    }

    public int LevelChestGiftIndex
    {
        get { throw new System.NotImplementedException(); }
    }

    public bool IsGet2RMBGift
    {
        get { throw new System.NotImplementedException(); }
    }

    public LevelChestGiftConfig GetChestGiftCfg(int index)
    {
        throw new System.NotImplementedException();
    }

    public bool IsShowSpeedUpGift()
    {
        throw new System.NotImplementedException();
    }

    public bool IsShowValidateUI()
    {
        return DataController.instance.UseValidateUI();
    }
}
