/// <summary>
/// PaymentManager.PayMoney calls it before paying; it signals LTUIInterface.OnPayEvent with true.
/// </summary>
public class OnStartPayListenerImp
{
    public void OnStartPay()
    {
        LTUIInterface.OnPayEvent(true);
    }
}
