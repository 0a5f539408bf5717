// Stand-in for the vendor platform SDK (GMGSDK.AldeniaSDK): no vendor server, switches off, no sign-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GMGSDK
{
    public class AldeniaSDK
    {
        public static Action<bool> OnChannelLoginListener;
        public static Action OnGotPackageListData;

        public static bool CM, Operators, PPS, Is4399, ValidateUI;
        public static int UnReadMailNum;
        public static string LogFlags = "";

        public bool IsHaveInternet { get; set; } = Environment.GetEnvironmentVariable("SDK_HAVE_INTERNET") != "0";
        public readonly List<string> calls = new List<string>();

        // Once started, the SDK delivers its package list (empty: no vendor server) in the frame after the scene's first.
        public AldeniaSDK() { Engine.AfterNextFrame(() => Engine.AfterNextFrame(() => { if (OnGotPackageListData != null) OnGotPackageListData(); })); }

        public bool IsCM() { return CM; }
        public bool isOperators() { return Operators; }
        public bool isPPS() { return PPS; }
        public bool is4399() { return Is4399; }
        public bool UseValidateUI(bool isGift) { return ValidateUI; }

        public void initLogFlag(Action<string> callback) { callback(LogFlags); }

        public AndroidJavaClass GetSDKJavaClass() { return new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.LogAPI"); }

        public int getUnReadMailNum() { return UnReadMailNum; }

        public void JumpIntoGameType(string type) { calls.Add("JumpIntoGameType " + type); }
        public void openOldRank(string a, string b) { calls.Add("openOldRank " + a + " " + b); }
        public void RegisterActLogo(UITexture texture, bool show, Action<bool> onResult) { calls.Add("RegisterActLogo"); }
        public bool showActivityPage(bool show) { calls.Add("showActivityPage"); return false; }
        public void showInitAd() { calls.Add("showInitAd"); }
        public void showMailDialogT(string type) { calls.Add("showMailDialogT " + type); }
    }
}
