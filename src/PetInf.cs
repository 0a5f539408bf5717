/// <summary>
/// Callbacks the host hands to PetManager.Initialize, covering coins, diamonds, payments, skill
/// names, skill cooldowns and notices.
/// </summary>
public interface PetInf
{
    void AddCoin();
    void AddDiamond();
    void StartPay(PetPayReason reason, int itemId, int num, CallBack_Void callBack);
    string GetSkillName(int skillId);
    float GetSkillCDTime(int petid, int evoLevel);
    void ShowNoticeUI(string message, int itemId, int depth);
}
