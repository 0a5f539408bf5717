/*
 * Coins go into GameDataManager's current count, while the pause and double-coin flags live in
 * fields and pet skill data comes from PetManager. Pausing sets Time.timeScale to 0 and resuming
 * sets it to 1, so scaled timers stop while paused. SaveGameStateAndPause and ReverseGameState
 * work as a pair: the first records whether the game was running and the second resumes only if it
 * was. World actions are logged, and the skill calls report success.
 */
using UnityEngine;

// The UI interface used when no level world is loaded: game state and round coins are kept
// here; what would drive the 3D world of a level is only logged.
public class TestUIInterface : UIInterface
{
    bool doubleCoin = false;
    bool isPause = false;
    bool savedRunState = false;

    public override void addCoin(int num)
    {
        GameDataManager.addVal(G_DataType.G_DATA39_CURRCOUNT, num);
    }

    public override bool isDoubleCoin()
    {
        return doubleCoin;
    }

    public override void setDoubleCoin(bool isDouble)
    {
        doubleCoin = isDouble;
    }

    public override bool IsGameRunState()
    {
        // The game counts as running only while GameDataManager reports gaming and this class has
        // not paused it.
        return GameDataManager.CurrentGaming && !isPause;
    }

    public override bool PauseGame()
    {
        // When the game is already paused or not in progress, nothing changes and false is
        // returned, so a second pause does not stack.
        if (!IsGameRunState())
        {
            return false;
        }
        isPause = true;
        Time.timeScale = 0;
        return true;
    }

    public override void ResumeGame()
    {
        // This resumes unconditionally, even if no pause happened.
        isPause = false;
        Time.timeScale = 1;
    }

    public override void SaveGameStateAndPause()
    {
        // The state is recorded before pausing: if the game was already paused this is false, and
        // ReverseGameState will leave the game paused.
        savedRunState = IsGameRunState();
        PauseGame();
    }

    public override void ReverseGameState()
    {
        if (savedRunState)
        {
            // The flag is cleared first, so a second ReverseGameState call does nothing.
            savedRunState = false;
            ResumeGame();
        }
    }

    public override bool isTutorial()
    {
        GameObject tutorialPanel = UIManager.instance.GetPanel("TutorialPanel");
        // A missing tutorial panel counts as no tutorial.
        return tutorialPanel != null && tutorialPanel.activeSelf;
    }

    // No skill animation plays without a level world, so no skill is ever in progress.
    public override bool IsSkilling()
    {
        return false;
    }

    public override float getLoadAssetPercent()
    {
        // Loading is always reported as complete, 1 meaning 100%.
        return 1f;
    }

    public override float GetSkillCDTime(int petId, int evoLevel)
    {
        // petId may be an item id or an index, since GetPetAttribute folds both into an index.
        return PetManager.SharedPetManager().GetPetAttribute(petId).GetSkillCD(evoLevel);
    }

    // A pet skill casts a prop: the item kept with the skill of the pet that has this skill id.
    public override int getSkillItemId(int skillId)
    {
        PetManager pets = PetManager.SharedPetManager();
        // This is a linear search in which the first pet with the skill id wins. For example,
        // skill 5 on pet "33" returns the skill item of index 2.
        PetConfig config = System.Array.Find(pets.m_PetConfigs.m_PetConfigArr, c => c.m_SkillId == skillId);
        // -1 means no pet has the skill.
        return config == null ? -1 : pets.GetPetSkill(config.m_PetId).m_ItemId;
    }

    public override void createRoadAndRole(bool isReset = false)
    {
        Debug.Log("createRoadAndRole " + isReset);
    }

    public override void TakeWeapon()
    {
        Debug.Log("TakeWeapon");
    }

    public override void PutDownWeapon()
    {
        Debug.Log("PutDownWeapon");
    }

    public override void Resurrection()
    {
        Debug.Log("Resurrection");
    }

    public override void CallNPCAutom(int isRight, int index)
    {
        Debug.Log("CallNPCAutom " + isRight + " " + index);
    }

    public override void CallWeapon()
    {
        Debug.Log("CallWeapon");
    }

    public override void PlayChoiceAnima(int id)
    {
        Debug.Log("PlayChoiceAnima " + id);
    }

    public override void PlayNeedPetAni()
    {
        Debug.Log("PlayNeedPetAni");
    }

    public override void PlayRoleChoiceAnima(int index)
    {
        Debug.Log("PlayRoleChoiceAnima " + index);
    }

    public override void SetFortShoot(bool isShoot)
    {
        Debug.Log("SetFortShoot " + isShoot);
    }

    public override void UseMissile(Vector3 position)
    {
        Debug.Log("UseMissile " + position);
    }

    public override void UsePetSkill()
    {
        Debug.Log("UsePetSkill");
    }

    public override bool UseSkill(int skillType, int level, ref float cdTime)
    {
        // cdTime is left as the caller passed it.
        Debug.Log("UseSkill " + skillType + " " + level);
        return true;
    }

    public override void UseSuperBomp()
    {
        Debug.Log("UseSuperBomp");
    }

    public override void UseSuperShield()
    {
        Debug.Log("UseSuperShield");
    }

    public override bool UseWeaponSkill()
    {
        Debug.Log("UseWeaponSkill");
        return true;
    }
}
