using System;

public class SignInManager
{
    static SignInManager _instance;
    public static SignInManager instance { get { if (_instance == null) _instance = new SignInManager(); return _instance; } }

    // One sign-in a day: the sign-in panel saves the day it signed under this key.
    public bool CanSignInNow()
    {
        return PlayerUtils.GetString("SignInManager.LastSignInDate", "") != DateTime.Now.ToString("yyyy-MM-dd");
    }
}
