// Stand-in for the vendor SDK manager and its channel SDK object (sign-in, ads, real-money purchase): nothing paid, no ads, not signed in.
using System.Collections.Generic;

public class SDKManager
{
    static SDKManager _instance;
    public static SDKManager instance { get { if (_instance == null) _instance = new SDKManager(); return _instance; } }

    public string scriptDefineSymbol = "android";
    public SdkInstance sdkInstance = new SdkInstance();
}

public class SdkInstance
{
    public readonly List<string> requests = new List<string>();

    public void buy(string name, int price, string currency, int count) { requests.Add("buy " + name + " " + price + " " + currency + " " + count); }
    public void pay(int money, int count, string desc, int type) { requests.Add("pay " + money + " " + count + " " + desc + " " + type); }

    public void Login() { if (GMGSDK.AldeniaSDK.OnChannelLoginListener != null) GMGSDK.AldeniaSDK.OnChannelLoginListener(false); }

    public void ExitGame() { requests.Add("ExitGame"); }
    public void OnGamePause() { requests.Add("OnGamePause"); }
    public void ShowAD() { }
    public void ShowBannerAd(bool show) { }
    public void ShowChargePage() { requests.Add("ShowChargePage"); }
    public bool ShowInitBanner(bool show) { return false; }
    public void ShowInterstitialAd(bool show) { }
}
