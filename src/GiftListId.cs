// The ids are the pay request codes that OnPayResult answers with UseProp (40 shark, 41 magnet, 42 shield).
public enum GiftListId
{
    GiftId_SharkWith2 = 40,
    GiftId_MagentWith4 = 41,
    GiftId_ShieldWith2 = 42,
}
