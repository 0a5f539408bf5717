// Stand-in for the vendor billing SDK: every purchase answers unpaid unless a test calls SetPaidForTest(true).
using System;

public class PaymentSdk
{
    static bool paidForTest;

    public static void SetPaidForTest(bool paid) { paidForTest = paid; }

    public bool isHaveInternet { get; set; } = Environment.GetEnvironmentVariable("SDK_HAVE_INTERNET") != "0";

    public void Pay(int chargeId, float money, string desc, Action<bool> onResult) { onResult(paidForTest); }

    public bool haveMoreGame() { return false; }
    public void startMoreGame() { }
    public void InitOperator() { }
    public void InitPlayRec() { }
}
