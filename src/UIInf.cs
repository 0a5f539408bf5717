/// <summary>
/// A one-method interface for anything that can show an alert tip message.
/// </summary>
public interface UIInf
{
    void ShowAlertTip(string message);
}
