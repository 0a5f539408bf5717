/*
 * Lazily created singleton: sound calls append a name to played, and the music and volume calls
 * only set bgm or flags.
 */
using System.Collections.Generic;
using UnityEngine;

// No audio here: the sounds asked for are recorded in played, the music state is kept in fields.
public class MusicManager
{
    static MusicManager _instance;
    public static MusicManager instance { get { if (_instance == null) _instance = new MusicManager(); return _instance; } }

    /// <summary>
    /// Grows by one name per sound call, in call order, and nothing here clears it.
    /// </summary>
    public List<string> played = new List<string>();
    public string bgm = "";
    public bool IsMusicOn = true;
    public bool isShowMusic = true;
    public bool isVolumeDown;
    /// <summary>
    /// Created when the singleton is first built, so the first access to instance also spawns this
    /// scene object.
    /// </summary>
    public GameObject uiMusic = new GameObject("uiMusic");

    void Play(string sound)
    {
        // Records the sound whatever IsMusicOn or isVolumeDown hold; those flags are only stored.
        played.Add(sound);
    }

    public void Toogle() { IsMusicOn = !IsMusicOn; }
    public void TurnVolumeDown() { isVolumeDown = true; }
    public void TurnVolumeOn() { isVolumeDown = false; }
    /// <summary>
    /// Stopped music is an empty bgm; PlayMenuBGM sets it back to "MenuBGM".
    /// </summary>
    public void PauseBGM() { bgm = ""; }
    public void PlayMenuBGM() { bgm = "MenuBGM"; }
    public void PlayBtnClick() { Play("BtnClick"); }
    public void PlayBossGuid() { Play("BossGuid"); }
    public void PlayCallUltraGuid() { Play("CallUltraGuid"); }
    /// <summary>
    /// e.g. loud true records "DropCoinLoud" and false records "DropCoin".
    /// </summary>
    public void PlayDropCoin(bool loud) { Play(loud ? "DropCoinLoud" : "DropCoin"); }
    public void PlayGetMonsterFee() { Play("GetMonsterFee"); }
    public void PlayGiftBag() { Play("GiftBag"); }
    public void PlayHundredCanCharge() { Play("HundredCanCharge"); }
    public void PlayHurt() { Play("Hurt"); }
    public void PlayMissileBoom() { Play("MissileBoom"); }
    public void PlayMonsterCostCoin() { Play("MonsterCostCoin"); }
    public void PlayMonsterLackCoin() { Play("MonsterLackCoin"); }
    public void PlayPauseCount() { Play("PauseCount"); }
    /// <summary>
    /// The index is appended to the name, e.g. 2 records "RoleSkill2".
    /// </summary>
    public void PlayRoleSkill(int roleIndex) { Play("RoleSkill" + roleIndex); }
    public void PlayUseBomb() { Play("UseBomb"); }
    public void PlayUseMagnet() { Play("UseMagnet"); }
    public void PlayUseShield() { Play("UseShield"); }
    public void PlayWeaponGif() { Play("WeaponGif"); }
    public void PlayWin() { Play("Win"); }
}
