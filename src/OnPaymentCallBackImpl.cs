public class OnPaymentCallBackImpl
{
}
