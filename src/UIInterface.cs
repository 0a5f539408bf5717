/*
 * An abstract bridge whose subclass supplies the game's side of the UI: coins, pausing and
 * resuming, resurrection, weapons, skills, pets, missiles and tutorial state.
 */
using UnityEngine;

public abstract class UIInterface
{
    public abstract void addCoin(int num);
    public abstract void CallNPCAutom(int isRight, int index);
    public abstract void CallWeapon();
    /// <summary>
    /// Callers using a UIInterface reference get isReset false by default, whatever default an
    /// override declares.
    /// </summary>
    public abstract void createRoadAndRole(bool isReset = false);
    public abstract float getLoadAssetPercent();
    public abstract float GetSkillCDTime(int petId, int evoLevel);
    public abstract int getSkillItemId(int skillId);
    public abstract bool isDoubleCoin();
    public abstract bool IsGameRunState();
    public abstract bool IsSkilling();
    public abstract bool isTutorial();
    public abstract bool PauseGame();
    public abstract void PlayChoiceAnima(int id);
    public abstract void PlayNeedPetAni();
    public abstract void PlayRoleChoiceAnima(int index);
    public abstract void PutDownWeapon();
    public abstract void ResumeGame();
    public abstract void Resurrection();
    public abstract void ReverseGameState();
    public abstract void SaveGameStateAndPause();
    public abstract void setDoubleCoin(bool isDouble);
    public abstract void SetFortShoot(bool isShoot);
    public abstract void TakeWeapon();
    public abstract void UseMissile(Vector3 position);
    public abstract void UsePetSkill();
    /// <summary>
    /// The ref parameter lets the implementation hand back a cooldown through cdTime alongside the
    /// bool result.
    /// </summary>
    public abstract bool UseSkill(int skillType, int level, ref float cdTime);
    public abstract void UseSuperBomp();
    public abstract void UseSuperShield();
    public abstract bool UseWeaponSkill();
}
