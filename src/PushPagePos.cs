/// <summary>
/// 推动进入页面的位置
/// </summary>
public enum PushPagePos
{
    选人界面 = 1,
    炮台界面,
    装备界面,
    选关界面,
    /// <summary>
    /// Explicit 6 leaves 5 unassigned; later members continue 7 through 12.
    /// </summary>
    推送X奥特曼界面 = 6,
    游戏主界面,
    关卡开始界面,
    过关结算界面,
    死亡复活界面,
    关卡结束回到选人,
    多人PK活动选择界面,

}
