using System.Collections.Generic;

public class UIActivityManager
{
    const string LOGIN_REWARD_CONFIG = "LoginRewardConfig";
    const string ACTIVITY_BANNER_CONFIG = "ActivityBannerConfig";

    static UIActivityManager _instance;
    public static UIActivityManager Instance
    {
        get
        {
            if (_instance == null) _instance = new UIActivityManager();
            return _instance;
        }
    }

    public List<string> bannerPaths;
    // The reward string of each login day, from the first.
    List<string> loginRewards = new List<string>();

    public void LoadLoginConfig()
    {
        FileUtil.loadConfig<List<string>>(LOGIN_REWARD_CONFIG, ref loginRewards);
    }

    public void WriteLoginRewardConifgToFile()
    {
        FileUtil.writeConfigToFile<List<string>>(LOGIN_REWARD_CONFIG, loginRewards);
    }

    // The activity banners' urls, one per banner slot, once the SDK has the package list.
    public void Initialize()
    {
        FileUtil.loadConfig<List<string>>(ACTIVITY_BANNER_CONFIG, ref bannerPaths);
    }
}
