/*
 * Event that carries the id of the active-value source that fired and the points it added, sent
 * under a fixed tag.
 */
using UnityEngine;

public class ActiveValueChangeEvent : GameEvent
{
    public const string ACTIVEVALUE_CHANGE_EVENT_TAG = "ActiveValueChangeEvent";

    public int SrcId;
    public int ChangeValue;
    public ActiveValueChangeEvent(int srcId,int changeValue)
        : base(ACTIVEVALUE_CHANGE_EVENT_TAG)
    {
        SrcId = srcId;
        ChangeValue = changeValue;
    }
	
}
