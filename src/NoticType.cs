// Pay result codes as PaymentManager.onPayResult reports them; 1 is success (LogSender.OnPayResult).
public enum NoticType
{
    SUCCESS = 1,
    OUT_AND_KILL,
    OUT_AND_OTHER,
}
