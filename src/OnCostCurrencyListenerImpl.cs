/// <summary>
/// Memberless listener type that PaymentManager.RegisterCostCurrencyCallback stores.
/// </summary>
public class OnCostCurrencyListenerImpl
{
}
