/// <summary>
/// Delegate for a callback receiving a boolean result and two integers.
/// </summary>
public delegate void CallBack_Void_BII(bool result, int param1, int param2);
