// 1 is the pay result code for success (LogSender.OnPayResult).
public enum RESULT_CODE
{
    RESULT_OK = 1,
}
