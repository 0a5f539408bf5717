/// <summary>
/// One pay log record; copy makes a shallow clone, which is independent here because every field is
/// a value or a string.
/// </summary>
public class PayLogInfo
{
    public int type;
    public int itemId;
    public int level;
    public int pos;
    public string extra;
    public PayPos path;
    public int time;

    public static PayLogInfo copy(PayLogInfo info)
    {
        return (PayLogInfo)info.MemberwiseClone();
    }
}
