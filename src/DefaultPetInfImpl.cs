/*
 * Fallback PetInf implementation. The currency, payment and skill methods only log a warning and
 * return placeholder values, and the notice and animation hooks do nothing. StartPay never invokes
 * its callback.
 */
using UnityEngine;

public class DefaultPetInfImpl : PetInf
{


    public void AddCoin()
    {
        Debug.LogWarning("默认实现添加金币");
    }

    public void AddDiamond()
    {
        Debug.LogWarning("默认实现添加钻石");
    }

    public void StartPay(PetPayReason reason, int itemId, int num, CallBack_Void callBack)
    {
        Debug.LogWarning("默认实现计费");
    }

    public string GetSkillName(int skillId)
    {
        Debug.LogWarning("默认实现");
        return "";
    }

    public float GetSkillCDTime(int petid, int evoLevel)
    {
        Debug.LogWarning("默认实现");
        return 0;
    }


    public void ShowNoticeUI(string message, int itemId, int depth)
    {

    }

    public void PlayTenChouStart()
    {

    }

    public void PlayDanChouEnd()
    {

    }


    public void PlaySelectPet(int petId)
    {

    }
}
