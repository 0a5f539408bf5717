// Stand-in for NGUI's EventDelegate (callback lists such as UITweener.onFinished).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute() { if (mCallback != null) mCallback(); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        // NGUI's Add returns the entry already holding that callback; this stub adds a duplicate.
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            del.Execute();
            if (i < list.Count && list[i] == del && del.oneShot) list.RemoveAt(i);
            else ++i;
        }
    }
}
