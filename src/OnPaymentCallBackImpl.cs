/// <summary>
/// Registered with PaymentManager; passes each money payment result unchanged to LTUIInterface.
/// </summary>
public class OnPaymentCallBackImpl
{
    public void OnPayResult(int requestCode, int resultCode, int chargeId, bool alreadyAddToUserData)
    {
        LTUIInterface.instance.OnPayResult(requestCode, resultCode, chargeId, alreadyAddToUserData);
    }
}
