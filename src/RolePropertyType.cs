// Property 0 is the raw attack value (UI_CommonPushPanel shows 0 raw and 2 as a whole percent).
public enum RolePropertyType
{
    Critical = 1,
    CriticalDamage = 2,
    PropTimeAdd = 3,
    CoinAdd = 4,
}
