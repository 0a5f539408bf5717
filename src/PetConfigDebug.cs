/*
 * Inspector context-menu tools: one writes PetManager's pet food array to tmp_pet_config, and the
 * other does nothing.
 */
using UnityEngine;

public class PetConfigDebug : MonoBehaviour
{

    [ContextMenu("生成默认宠物配置文件")]
    public void CreateDeafultPetConfig()
    {
    }

    [ContextMenu("生成默认食物配置文件")]
    public void CreateDefaultPetFood()
    {
        PetFood[] foodArr = PetManager.SharedPetManager().m_PetConfigs.m_PetFoodArr;
        FileUtil.writeConfigToFile<PetFood[]>("tmp_pet_config", foodArr);
    }
}
