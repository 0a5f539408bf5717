/*
 * Drives the in-run HUD. Start subscribes to game events and OnDestroy removes them; each OnEnable
 * rebuilds hearts, prop counts, weapon state and skill buttons; Update ticks skill cooldowns,
 * combo scaling, slider easing, the pushed-pet show/hide cycle and the idle-exit timer. Most skill
 * handlers check life, cooldown and tutorial state, then either consume an item and start a
 * cooldown or pause the game and open a purchase dialog whose callbacks resume it. A purchase paid
 * in another currency that falls short parks its item, count, price and follow-up action in the
 * _superProp fields so LackCurrencyResult can finish it. World and screen points are mapped into
 * the HUD by scaling with screenXScale/screenYScale, centering x and subtracting 640 from y; the
 * 怪兽大乱斗 mode adds a coin-box intro, a glory timer and an idle monitor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TaskSystem;
using Spine;
using JoymentSDK;
using RolePropertySystem;
using Spine.Unity;
using PetSystem;
using System;
using LTAnima;
using WeaponSystem;


/// <summary>
/// A single component both receives button callbacks and listens for dispatcher events, so most of
/// its state is shared between the two. Other code reaches it through the static instance rather
/// than by reference.
/// </summary>
public class GameRunUI : MonoBehaviour
{

    public Camera _camera;
    /// <summary>
    /// Assigned in Awake, so it points at whichever GameRunUI woke most recently. Calls made
    /// through it before that Awake find null.
    /// </summary>
    public static GameRunUI instance;

    public Transform Hearts;
    public GameObject hurtPrefan;
    public GameObject[] boxObjects;
    public UILabel shieldNum;
    public UILabel magnetNum;
    public UILabel superShieldNum;
    public UILabel missileNum;
    public UILabel monsterMissileNum;
    public UILabel weaponLevel;
    public UILabel monsterWeaponLevel;
    public UILabel superbombNum;
    public UILabel currentCoin;
    public UILabel killMonsterLabel;
    public UISprite magnetSprite;
    public UISprite shieldSprite;
    public UISprite MagnetCDIcon;
    public UISprite ShieldCDIcon;
    public UISprite superShieldCDIcon;
    public UISprite missileCDIcon;
    public UISprite superBompCDIcon;
    public UISprite equipSkillCDIcon;
    public UISprite petSkillCdIcon;
    public UISprite WeaponSkillCDICon;
    /// <summary>
    /// Set in OnEnable to the horizontal centre of the screen and two fifths of its height.
    /// MoveToElectricSprite uses it as the start point of its flight.
    /// </summary>
    private Vector3 playerPositionInScreen;
    private Camera Cam;
    public UILabel addCoinLabel;
    private LTUIInterface ltuiInterface;
    public GameObject targetEnemy;
    public UILabel enenyDistance;
    public GameObject cross;
    public GameObject crossSprite;
    public UISprite loadSprite;
    public LTAlphaAnima blankAnima;
    public LTAlphaAnima waterAnima;
    /// <summary>
    /// -1 means no pet is pushed. Update runs the show/hide cycle only while this holds a real id,
    /// and the value is refreshed from PetManager each time showPetSkill runs.
    /// </summary>
    private int pushPetId = -1;
    public int killRectX = 400;
    public int killRectY = 100;
    public int killMoveDistance = 100;
    /// <summary>
    /// Computed once, at field initialisation, from the screen height, and both axes use the same
    /// factor so shapes keep their aspect. On a 1280x720 screen the factor is about 1.778, and the
    /// screen point (640, 360) maps to x = (640 - 640) * 1.778 = 0 and y = 360 * 1.778 - 640 = 0,
    /// the HUD centre.
    /// </summary>
    private float screenXScale = 1280f / Screen.height;
    private float screenYScale = 1280f / Screen.height;
    /// <summary>
    /// Seconds the combo counter stays visible after the latest shot kill. Once that passes, Update
    /// hides it and resets comboCount.
    /// </summary>
    public float comboWaitTime = 2f;
    /// <summary>
    /// Peak label scale in the combo pop. Update grows the label from 1 to this value over
    /// comboChangeTime, then shrinks it back over the same span.
    /// </summary>
    public float comboScale = 2f;
    public float comboChangeTime = 0.2f;
    /// <summary>
    /// maxLife comes from the role level in Flush and UpdateHearts. curLife is reset to it in
    /// Flush, and skill handlers treat curLife 0 as game over.
    /// </summary>
    private int maxLife;
    private int curLife;
    private int roleId;
    public GameObject PropSkillBtn;
    public UISprite equipSPrite;
    public GameObject petSkillBtn;
    public UISprite petSprite;
    public GameObject WeaponSkllBtn;
    public UISprite WeaponSprite;
    public Transform petModelPos;
    public TweenPosition TpCurvePetBg;
    private SkeletonAnimation skeAni;

    private bool pushFlag = false;
    public Animator pushPetAnimator;

    private bool startPush;
    public GuidUI mGuidUI;
    private int equipId;

    public Vector3 CrawPosition;
    public GameObject killPos;
    public GameObject killSpritePrefab;
    public GameObject normalSkill;
    public GameObject towerSkill;
    public GameObject monsterSkill;
    public GameObject leftSkill;
    public GameObject callUltraBtn;

    public TweenScale leftCallTs;
    public TweenScale rightCallTs;

    public GameObject missileBtn;
    public GameObject bombBtn;
    public GameObject missileArea;

    public GameObject DriverButton;

    public GameObject comboObject;
    public UI_SpriteLabel comboLabel;
    public GameObject comboRewardPrefab;

    public GameObject towerAlertObj;
    public UILabel towerAlertLabel;
    public GameObject towerSliderObj;
    private int nowTowerIndex = 0;
    public UISlider towerSlider;
    public GameObject comboRewardPos;
    private int totalWave;
    /// <summary>
    /// Seconds to wait after each wave alert before showing its tutorial text, indexed by wave id
    /// minus one. Waves beyond the array reuse its last entry.
    /// </summary>
    public int[] waveWaitTime;
    /// <summary>
    /// Target value of the tower progress slider. Update eases the real slider toward it, so
    /// changes here appear smoothly rather than in one jump.
    /// </summary>
    private float towerSliderValue = 0;
    private int curWaveMonsterNum = 0;
    private int curWaveKillMonster = 0;
    /// <summary>
    /// Wave whose tutorial text is still pending, or -1 for none. It is set by ShowTowerAlertLabel
    /// only during the tower tutorial and is cleared once Update shows the text.
    /// </summary>
    private int curWaveId = -1;
    private float timeDistanceFromWave = 0;
    public GameObject monsterFeeObj;
    public UISlider monsterFeeSliser;
    public GameObject gloryInfoObj;
    public UILabel gloryLevelLabel;
    public UILabel gloryNameLabel;
    public UISlider gloryProcess;
    public UILabel monsterFeeLabel;
    public GameObject coinChangeLabel;
    public GameObject coinParentPos;
    public GameObject coinBox;
    public CoinFlashAni coinAni;
    public UILabel monsterGuidLabel;//怪兽大乱斗开始指南
    public TweenScale[] coinBoxTs;
    public TweenRotation coinBoxTr;
    public float coinBoxDelyTime = 1f;
    public float coinLabelChangeSpeed = 1f;

    public GameObject useCallBtnObj;
    public GameObject useLeftCallBtnObj;
    public UISprite callAtmAvatar;
    public UISprite callLeftAtmAvatar;
    public Transform callLeftPetPos;
    public GameObject ShowCoinNumPrefab;
    /// <summary>
    /// False in 怪兽大乱斗 until the coin-box animation finishes, or until OnDriverClick finds zero
    /// coins. While it is false, showCoinCost spawns no cost popups.
    /// </summary>
    private bool coinAniFinish = true;
    public Vector3 CoinNumPos;
    public GameObject CoinNumPrefab;
    public Transform costCoinContainer;
    public UISprite roleAvatar;
    public UILabel waveLabel;
    public UISprite electricSprite;
    public GameObject electricTarget;
    public UISprite leftCallSprite;
    public UISprite rightCallSprite;
    public GameObject monsterPropPrefab;
    public RotateNumAni[] rotateAnis;
    public GameObject superBombGuidBtn;
    public UISprite monsterFlag;
    /// <summary>
    /// Countdowns for the pushed-pet cycle: tempShowTime runs while the pet is on screen and
    /// tempHideTime while it is off. Both are reloaded from the public durations in OnEnable.
    /// </summary>
    private float tempShowTime = 0f;
    private float tempHideTime = 0f;
    private PetAnimsCtrl ani;
    private ModelLevelMessage levelMessage;
    public TowerProperties TowerSkills;//炮塔技能CD

    /// <summary>
    /// Cooldown flags for the four tower skills. Each stays true until Update counts its matching
    /// temp time down to zero, and while it is true the button handler returns at once.
    /// </summary>
    private bool isCdingBom = false;
    private bool isCdingShie = false;
    private bool isCdingMiss = false;
    private bool isCdingMonM = false;
    private float tempBombTime = 0f;
    private float tempShieldTime = 0f;
    public Transform KillNumObj;
    public Transform CoinNumObj;
    public GameObject SnowEffect;
    /// <summary>
    /// True until the first hide, so the first show plays the select animation once and later shows
    /// play it six times.
    /// </summary>
    private bool firstPushFlag = true;
    private PropItem tmpPropItem;
    /// <summary>
    /// Number of PropItems registered in InitPropManager. Update walks PropManger.items only up to
    /// this count.
    /// </summary>
    private int propCount = 0;
    public UILabel dontTouchTimeLabel;
    private Camera mainCamera;
    private Item equipItem;
    public float petSkillCdTime = 0f;
    private float timeFromPause = 0;

    private float dontTouchTime = 0f;
    public string exitTipContent = "15秒内不发射子弹，自动返回到结算界面";
    private int exitTipIndex = 0;
    private bool isShowExitTip = false;
    private bool isLoad = false;
    private bool isFlash = false;

    /// <summary>
    /// Copy of the tower-tutorial flag taken at enable time. Update checks it before doing any of
    /// the per-wave tutorial timing.
    /// </summary>
    private bool hasTowerToturialCache = false;
    [HideInInspector]
    public int pickUpId = 0;
    public float petShowTime = 6f;
    public float petHideTime = 8f;
    private float equipSkillCdTime = 0f;
    private float equipRemainTime = 0f;
    private bool isEquipGuid = false;
    private float petRemainTime = 0f;
    /// <summary>
    /// Marks that the endless reward position was hidden by a pet skill. FinishSkill then restores
    /// the position after one second instead of at once.
    /// </summary>
    private bool usePetFlag = false;
    private bool isClickMissile = false;
    /// <summary>
    /// Flips on every coin decrease, so only every second decrease spawns a cost popup.
    /// </summary>
    private bool showNumFlag = false;
    private int comboCount = 0;
    /// <summary>
    /// Pool of reward popups. Hidden entries are reused by ShowMonsterRewardAni before a new one is
    /// instantiated.
    /// </summary>
    private List<MonsterRewardItem> monsterRewardAnis = new List<MonsterRewardItem>();
    /// <summary>
    /// Static flag set by UpgradeWeapon. While it is true, OnCoinCollectEvent ignores coin changes.
    /// </summary>
    public static bool gameIsPause;
    private int g_data_type;
    private int g_data_num;


    /// <summary>
    /// Pending purchase for the super props: the item, count and price to settle, and the action to
    /// run once LackCurrencyResult confirms that the missing currency was bought.
    /// </summary>
    private int _superPropId;
    private int _superPropNum;
    private PayPrice _superPropPrice;
    private CallBack_Void _superPropCallback;
    /// <summary>
    /// Pending state for BuyPropItem. _useAfterBuy is handed to _buyPropCallback so the caller can
    /// decide whether to fire the item right away.
    /// </summary>
    private int _buyPropId;
    private PayPrice _buyPropPrice;
    private int _buyPropNums;
    private bool _useAfterBuy;
    private CallBack_Void_B _buyPropCallback;


    void Awake()
    {
        instance = this;
        // The activity panel is shown only for channel 3. OnDestroy hides it again.
        if(GameDataManager.getVali(G_DataType.CurrentChannel,false) == 3){
            UIActivityGamePanel.Show();
        }
    }

    void Start()
    {


        // Each listener added here has a matching removal in OnDestroy. A handler left registered
        // would keep being called on a destroyed component, so both lists must change together.
        GameEventDispatcher.addListener(GameEventName.G_CollectionCoinEvent.ToString(), OnCoinCollectEvent);
        GameEventDispatcher.addListener(GameEventName.ItemCountChangeEvent.ToString(), OnItemCountChangeEvent);
        GameEventDispatcher.addListener(GameEventName.ItemUpgradeEvent.ToString(), OnRoleUpgradeResult);
        GameEventDispatcher.addListener(GameEventName.PickUpPetEvent.ToString(), OnPickUpPetEvent);
        GameEventDispatcher.addListener(GameEventName.KillMonsterEvent.ToString(), OnKillMonsterEvent);
        GameEventDispatcher.addListener(GameEventName.PickUpWeaponEvent.ToString(), OnPickUpWeaponEvent);
        // Whether snow is shown is decided by the monster type manager, once per Start.
        SnowEffect.SetActive(MonsterTypeManager.instance.ShowSnowEffect);
        InitPropManager();
    }

    /// <summary>
    /// 道具管理器初始化
    /// </summary>
    private void InitPropManager()
    {
        // Clearing first keeps entries from an earlier run out of the registry. Magnet is added
        // first and shield second, which is the index order Update walks.
        PropManger.Clear();
        //
        PropItem p_magnetItem = new PropItem();
        p_magnetItem.itemId = ItemID.GuidItem_Magnet;
        p_magnetItem.type = PropType.Magnet;
        p_magnetItem.spLogo = MagnetCDIcon;
        p_magnetItem.labPropNum = magnetNum;
        // Reset runs before registration, so the item starts with fresh cooldown and count state
        // when Update first sees it.
        p_magnetItem.Reset();
        PropManger.AddPropItem(p_magnetItem);
        propCount++;

        //
        PropItem p_shieldItem = new PropItem();
        p_shieldItem.itemId = ItemID.GuidItem_Shield;
        p_shieldItem.type = PropType.Shield;
        p_shieldItem.spLogo = ShieldCDIcon;
        p_shieldItem.labPropNum = shieldNum;
        p_shieldItem.Reset();
        PropManger.AddPropItem(p_shieldItem);
        propCount++;
        //
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener(GameEventName.G_CollectionCoinEvent.ToString(), OnCoinCollectEvent);
        GameEventDispatcher.removeListener(GameEventName.ItemCountChangeEvent.ToString(), OnItemCountChangeEvent);
        GameEventDispatcher.removeListener(GameEventName.PickUpPetEvent.ToString(), OnPickUpPetEvent);
        GameEventDispatcher.removeListener(GameEventName.KillMonsterEvent.ToString(), OnKillMonsterEvent);
        GameEventDispatcher.removeListener(GameEventName.ItemUpgradeEvent.ToString(), OnRoleUpgradeResult);
        GameEventDispatcher.removeListener(GameEventName.PickUpWeaponEvent.ToString(), OnPickUpWeaponEvent);
        UIActivityGamePanel.Hide();
    }


    void OnEnable()
    {


        // Cached for ShowBulletDamage and ShowMonsterRewardAni, which project world points through
        // it.
        _camera = Camera.main;

        ltuiInterface = LTUIInterface.instance;

        // The level message is read only for channel 2. In other channels the field keeps its
        // earlier value, which may be null, and RefreshSkillBtn and Flush then treat the level as
        // having no weapon skill.
        if (GameDataManager.getVali(G_DataType.CurrentChannel) == 2)
        {
            levelMessage = ModelLevelManager.instance.getModelLevelMessage();
        }

        // Tells the interface that any electricity purchase opened from here comes from the game
        // screen.
        ltuiInterface.EnterElectriyBuyUIFromGame = true;
        // Flush must come before the avatar lookup and RefreshSkillBtn because it loads roleId and
        // the life values they use.
        Flush();
        InitHideObeject();
        PropManger.Reset();
        mGuidUI.InitShowCount();
        mGuidUI.InitHasGuid();
        Cam = Camera.main;
        RefreshCollectCoin();

        roleAvatar.spriteName = ItemManager.instance.GetItem(roleId).spriteName;
        // Two fifths up from the bottom in screen pixels; MoveToElectricSprite later converts this
        // into HUD coordinates.
        playerPositionInScreen = new Vector3(Screen.width / 2f, Screen.height * 2f / 5f, 0);

        InitSkillTransform();
        towerSliderValue = 0;
        RefreshSkillBtn();
        UpdateWeaponLevel();
        InitExitTimeLabel();
        hasTowerToturialCache = ltuiInterface.IsTowerTutorial;

        // -1 means no NPC has been called on that side yet. ShowCallGuidObj and the chooser UI
        // read these values.
        leftRoleId = -1;
        rightRoleId = -1;
        killMonsterLabel.text = "0";
        currentCoin.text = "0";

        // Restarts the push cycle so the pet first stays hidden for petHideTime seconds.
        tempShowTime = petShowTime;
        tempHideTime = petHideTime;
        pushPetAnimator.enabled = false;
        firstPushFlag = true;

        int curTaskID = GameDataManager.getVali(G_DataType.CurrentTaskIndex);
        // The pet push cycle is allowed only after task index 5. FinishSkill applies the same test
        // when it turns the cycle back on after a skill.
        if (curTaskID > 5)
        {
            startPush = true;
        }
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            normalSkill.SetActive(false);
            leftSkill.SetActive(false);
            // In this mode the skill bars stay hidden, and cost popups wait for the coin-box
            // animation.
            coinAniFinish = false;
           
        }
        else
        {
            normalSkill.SetActive(true);
            leftSkill.SetActive(true);
        }
        if (GameDataManager.getVali(G_DataType.CurrentChannel) == 5)
        {
            UIEndlessGamePanel.Show(0);
        }
    }

    void OnDisable()
    {
        isShowMonsterGuid = false;
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            // AddMonsterTime is started by name, and a coroutine started with a string can only be
            // stopped by the same string.
            StopCoroutine("AddMonsterTime");
        }
        if (ltuiInterface.gameModel == GameModel.无尽模式)
        {
            UIEndlessGamePanel.Hide();
        }

        // Clears all three skill cooldowns and their icons so the next run starts with every skill
        // ready.
        resetSkillCD();
    }

    void OnRoleUpgradeResult(object sender, GameEvent _evt)
    {
        // Upgrade events for an inactive panel are ignored. OnEnable's Flush picks up the new
        // level when the panel returns.
        if (!this.gameObject.activeSelf) return;
        ItemUpgradeEvent evnt = _evt as ItemUpgradeEvent;
        // Only an upgrade of the current role matters. Flush re-reads its level into the hearts
        // before the road and role are rebuilt.
        if ((int)evnt.itemId == roleId)
        {
            Flush();
            ltuiInterface.mInf.createRoadAndRole();
        }

    }

    public void RefreshSkillBtn()
    {
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);
        // The equip-skill button sits in a different spot for this one channel.
        if (GameDataManager.getCurrentChannel() == GameChannel.幸福游戏Roundnet)
        {
            PropSkillBtn.transform.localPosition = new Vector3(-80f, -33f, 0);
        }
        else
        {
            PropSkillBtn.transform.localPosition = new Vector3(-89f, -382f, 0);
        }
        // A negative task index shows the prop button and hides the pet skill, except in endless
        // mode with a selected pet, where the pet button comes back.
        if (currentTaskIndex < 0)
        {
            PropSkillBtn.SetActive(true);
            hidePetSkill();
            if (ltuiInterface.gameModel == GameModel.无尽模式 && PetManager.SharedPetManager().GetSelectedPetId() != -1)
            {
                petSkillBtn.SetActive(true);
            }
        }
        else
        {
            // The first tower-tutorial level and level type 6 hide every skill button. All other
            // levels show them and rebuild the pushed-pet display.
            if ((ModelLevelManager.instance.CurLevelID == 1 && ltuiInterface.IsTowerTutorial) || (int)ModelLevelManager.instance.getModelLevelGameMessage(true).levelType == 6)
            {
                PropSkillBtn.SetActive(false);
                WeaponSkllBtn.SetActive(false);
                hidePetSkill();
            }
            else
            {
                PropSkillBtn.SetActive(true);
                WeaponSkllBtn.SetActive(true);
                showPetSkill();
            }

            // This check runs after the previous block, so channel 3, a missing level message or
            // level type 9 hides the weapon and pet skills even when that block showed them.
            if (GameDataManager.getVali(G_DataType.CurrentChannel) == 3 || levelMessage == null || levelMessage.levelType == 9)
            {
                WeaponSkllBtn.SetActive(false);
                hidePetSkill();
            }

            //教学中第4关如果没有推送宠物的话，可以使用普通技能，使用了宠物技能的话，就推送宠物
            if (ModelLevelManager.instance.CurLevelID == 4 && PetManager.SharedPetManager().GetPushPetID() == -1)
            {
                petSkillBtn.SetActive(true);
                petModelPos.gameObject.SetActive(false);
            }
            

            // The role weapon item id is derived from the role id: role 103 gives index 3 and
            // weapon id 303. Flush, UsePetSkill, UseWeaponSkill and the event handlers use the
            // same formula.
            int roleIndex = roleId - 100 ;
            int roleWeaponId = roleIndex + 300;
           
            if (currentTaskIndex == 2)//还剩下最后一步摇人，显示的技能还是炮塔技能，但同时武器技能不能显示，历史遗留问题,因为要先显示可以激活的技能
            {
                if (ItemManager.instance.GetItem(roleWeaponId).Count ==0)
                {
                    WeaponSkllBtn.SetActive(false);
                }
                 else 
                    {
                        WeaponSkllBtn.SetActive(true);
                    }
            }
            // Task 4 forces the weapon button on regardless of the checks above.
            if (currentTaskIndex == 4)
            {
                WeaponSkllBtn.SetActive(true);
            }
           

        }

    }

    private void showPetSkill()
    {
        // The pushed pet is read from PetManager again here, so the cached id always matches the
        // model built below.
        pushPetId = PetManager.SharedPetManager().GetPushPetID();
        GameObject model = null;
        Debug.Log("pushPetId:" + pushPetId);
        // With no pushed pet, the plain skill button is shown. Otherwise the button is hidden and
        // the animated pet model with its sliding background takes its place.
        if (pushPetId == -1)
        {
            petSkillBtn.SetActive(true);
            petModelPos.gameObject.SetActive(false);
            TpCurvePetBg.gameObject.SetActive(false);
        }
        else
        {
            petSkillBtn.SetActive(false);
            petModelPos.gameObject.SetActive(true);
            TpCurvePetBg.gameObject.SetActive(true);
            // Pet 31 is built as a 3D model driven by PetAnimsCtrl. Every other pet is built as a
            // Spine skeleton, and PlaySkeSelect drives its animation.
            if (pushPetId == 31)
            {
                model = createModelOrSpine(petModelPos, false, pushPetId);
                ani = model.GetComponent<PetAnimsCtrl>();
                if (ani != null)
                {
                    ani.PlayUISelect(pushPetId);
                }
            }
            else
            {
                model = createModelOrSpine(petModelPos, true, pushPetId);
                skeAni = model.GetComponent<SkeletonAnimation>();


                PlaySkeSelect();
            }
        }
    }

    private void hidePetSkill()
    {
        petSkillBtn.SetActive(false);
        petModelPos.gameObject.SetActive(false);
        TpCurvePetBg.gameObject.SetActive(false);
    }

    public void deleteAllChild(Transform transform)
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every child is removed once the frame ends.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    public void resetTransform(Transform tf)
    {
        tf.localPosition = Vector3.zero;
        tf.localRotation = Quaternion.identity;
        tf.localScale = Vector3.one;
    }

    public void refreshPetSkillSprite(int petId)
    {
        PetAttribute attri = PetManager.SharedPetManager().GetPetAttribute(petId);
        petSprite.spriteName = attri.m_PetSkill.skillSpriteName;
    }
    
    private void PlaySkeSelect()
    {
        if (skeAni != null)
        {
            // Track 0 plays the one-shot animation, then the queued looping idle takes over with
            // no delay. Pet 33 gets a different idle clip.
            skeAni.state.SetAnimation(0, "zhaohuan", false);
            if (pushPetId == 33)
            {
                skeAni.state.AddAnimation(0, "daiji2", true, 0f);
            }
            else
            {
                skeAni.state.AddAnimation(0, "daiji", true, 0f);
            }
        }
        
    }

    private void PlayPushPetShow()
    {
        // The animator is enabled only when the pet slides in or out, and petIn picks the
        // direction. The background tween is pointed from x 200 to x -91 before it is replayed.
        pushPetAnimator.enabled = true;
        pushPetAnimator.SetBool("petIn", true);
        TpCurvePetBg.from = new Vector3(200, -226f, 300);
        TpCurvePetBg.to = new Vector3(-91, -226, 300);
        TpCurvePetBg.ResetToBeginning();
        TpCurvePetBg.PlayForward();
        StartCoroutine("PlayPushPetAni");
    }

    IEnumerator PlayPushPetAni()
    {
        // The 1.1 second wait lets the slide-in finish. The first show then plays the select
        // animation once, and later shows play it six times, petShowTime apart, which fills the
        // petShowTime * 6 window Update gives them.
        yield return new WaitForSeconds(1.1f);
        int playTimes = firstPushFlag ? 1 : 6;
        while (playTimes > 0)
        {
            if (pushPetId == 31)
            {
                if (ani != null)
                {
                    ani.PlayUISelect(pushPetId);
                }
            }
            else
            {
                PlaySkeSelect();
            }
            playTimes--;
            yield return new WaitForSeconds(petShowTime);
        }
    }
    
    private void PlayPushPetHide()
    {
        // Stopping the coroutine keeps a pet that is sliding out from replaying its select
        // animation. The tween is then run in the reverse direction.
        StopCoroutine("PlayPushPetAni");
        pushPetAnimator.enabled = true;
        pushPetAnimator.SetBool("petIn", false);
        TpCurvePetBg.from = new Vector3(-91, -226, 300);
        TpCurvePetBg.to = new Vector3(200, -226, 300);
        TpCurvePetBg.ResetToBeginning();
        TpCurvePetBg.PlayForward();
        firstPushFlag = false;
    }

    private GameObject createModelOrSpine(Transform pos, bool isSpine, int petId)
    {
        GameObject model = null ;
        // The old model is removed first so only one pet sits under pos. The scale is applied to
        // pos while the model's own transform is reset, so both model kinds share a parent.
        deleteAllChild(pos);
        if (isSpine)
        {
            model = PetModelManager.SharedPetModelManager().getPetSpine(petId);
            model.transform.parent = pos;
            resetTransform(model.transform);
            pos.localRotation = Quaternion.identity;
            // Spine pets use a 75 scale with no rotation; 3D models are turned 180 degrees on y
            // and scaled to 80.
            pos.localScale = new Vector3(75, 75 , 75);
        }
        else
        {
            model = PetModelManager.SharedPetModelManager().GetPetModel(petId, ModelType.RoadModel);
            model.transform.parent = pos;
            resetTransform(model.transform);
            pos.localEulerAngles = new Vector3(0, -180, 0);
            pos.localScale = new Vector3(80f, 80f, 80f);
        }
        return model;

    }

    /// <summary>
    /// 隐藏开关技能
    /// </summary>
    public void HideSkillBtn()
    {
        // Moves the two skill bars sideways (170 and -175) and hides the pet display.
        // InitSkillTransform moves them back to zero.
        normalSkill.transform.localPosition = new Vector3(170, 0f, 0f);
        leftSkill.transform.localPosition = new Vector3(-175, 0f, 0f);
        petModelPos.gameObject.SetActive(false);
        TpCurvePetBg.gameObject.SetActive(false);
    }

    private void InitHideObeject()
    {
        targetEnemy.SetActive(false);
        mGuidUI.rlContent.SetActive(false);
        cross.SetActive(false);
        DriverButton.SetActive(false);
        comboObject.SetActive(false);
        towerSliderObj.SetActive(false);
        monsterFeeObj.SetActive(false);
        callUltraBtn.SetActive(false);
        pauseTimeObj.SetActive(false);
        rightCallSprite.gameObject.SetActive(true);
        leftCallSprite.gameObject.SetActive(true);
        Hearts.gameObject.SetActive(true);
        gloryInfoObj.SetActive(false);
        superBombGuidBtn.SetActive(false);
        // In 怪兽大乱斗 the monster flag sprite is taken from the current monster config.
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            MonsterModelConfig monsterConfig = MonsterTypeManager.instance.GetMonsterConfig();
            monsterFlag.spriteName = monsterConfig.SliderSprite;
        }
              
    }

    private void InitSkillTransform()
    {
        // Puts the skill bars back at their home position and hides the tower and monster bars
        // until ShowTowerSkillModel tweens them in.
        normalSkill.transform.localPosition = Vector3.zero;
        leftSkill.transform.localPosition = Vector3.zero;
        towerSkill.SetActive(false);
        towerSkill.transform.localPosition = Vector3.zero;
        monsterSkill.SetActive(false);
        monsterSkill.transform.localPosition = Vector3.zero;
    }

    public void SetTrail(Vector3 position, int trailId = 0)
    {
    }

    private void InitTrail()
    {
    }

    IEnumerator HideTrail(int trailId)
    {
        yield return null;
    }

    private void ShowDistancePanel(int miter)
    {
    }

    public void ShowBlankView(float time)
    {
        // The speed is the reciprocal of the duration: time 0.5 gives 2 per second. It is negated
        // here and positive in ShowWaterAnima, and a time of 0 gives an infinite speed, not an
        // exception.
        if (blankAnima != null)
        {
            blankAnima.startSpeed = -1f / time;
            blankAnima.reset();
            blankAnima.startIntro(false);
        }
    }
    public void ShowWaterAnima(float time = .5f)
    {
        if (waterAnima != null)
        {
            waterAnima.startSpeed = 1f / time;
            waterAnima.reset();
            waterAnima.startIntro(false);
        }
    }

    public void HideDistancePanel()
    {
    }


    void OnPlayerHurt(int curLife)
    {
        this.curLife = curLife;
        // Hearts are children named heart1, heart2 and so on. With maxLife 4 and curLife 3, hearts
        // 1 and 2 take the first filled sprite, heart 3 the second, and heart 4 the empty one.
        for (int i = 0; i < maxLife; i++)
        {
            UISprite spt = Hearts.FindChild("heart" + (i + 1)).GetComponent<UISprite>();
            if (i < curLife)
            {
                if (i < 2)
                {
                    spt.spriteName = "yx_xuetiaolanse";
                }
                else
                {
                    spt.spriteName = "yx_xuetiaohuangse";
                }
            }
            else
            {
                spt.spriteName = "yx_xuetiaokongdi";
            }
            spt.MakePixelPerfect();
        }
    }

    public void PlayHurtParticle(){
        // The particle is parented under this HUD at CrawPosition.
        GameObject hurtParticle = Instantiate(hurtPrefan) as GameObject;
        hurtParticle.transform.parent = this.transform;
        hurtParticle.transform.localPosition = CrawPosition;
    }
    
    public void Flush()
    {   
        // The role is read again on every flush, so a role change since the last enable is
        // reflected here.
        roleId = GameDataManager.getCurrentRoleId();
        // The role level is used as the heart count, and life is refilled to full.
        maxLife = ltuiInterface.GetRoleLevel(roleId);
        curLife = maxLife;
        UpdateHearts();
        UpdatePropNum();

        equipSPrite.spriteName = EquipmentManager.instance.GetEquipSpriteByRole(roleId);
        int petId = GameDataManager.getVali(G_DataType.CurrentPetId, -1);
        // Without a current pet, the skill icon falls back to pet 31.
        if (petId == -1)
        {
            petId = 31;
        }
        PetAttribute petAttri = PetManager.SharedPetManager().GetPetAttribute(petId);
        petSprite.spriteName = petAttri.m_PetSkill.skillSpriteName;

        int roleIndex = roleId - 100 ;
        int roleWeaponId = roleIndex + 300;
        RoleWeaponConfig roleWeaponConfig = RoleWeaponManager.instance.GetWeaponConfigById(roleWeaponId);
        WeaponSprite.spriteName = roleWeaponConfig.RoleWeaponSkillIcon;

        // The role takes its weapon only when the weapon is owned and the level message exists and
        // is not type 9 or 6. Otherwise the weapon is put down.
        if (ItemManager.instance.GetItem(roleWeaponId).Count != 0
            && levelMessage != null&& levelMessage.levelType !=9 && levelMessage.levelType !=6)
        {
            ltuiInterface.mInf.TakeWeapon();
            ltuiInterface.IsRoleTakeWeapon = true;
        }
        else
        {
            ltuiInterface.mInf.PutDownWeapon();
            ltuiInterface.IsRoleTakeWeapon = false;
        }

        int curTaskID = GameDataManager.getVali(G_DataType.CurrentTaskIndex);
        // Channels 3 and 5 and tasks 2 and 4 re-decide using ownership alone. This overrides the
        // result above when no level message is present.
        if (GameDataManager.getVali(G_DataType.CurrentChannel) == 3 ||
            GameDataManager.getVali(G_DataType.CurrentChannel) == 5 ||
            curTaskID == 2 ||
            curTaskID == 4)
        {
            if (ItemManager.instance.GetItem(roleWeaponId).Count > 0)
            {
                ltuiInterface.mInf.TakeWeapon();
                ltuiInterface.IsRoleTakeWeapon = true;
            }
            else
            {
                ltuiInterface.mInf.PutDownWeapon();
                ltuiInterface.IsRoleTakeWeapon = false;
            }
        }

    }


    public void ShowBrokenSmoke(Vector3 objPosition)
    {
    }



    public void ShowRandomMissionAward(RandomMissionType type)
    {
        switch (type)
        {
            case RandomMissionType.TresureBox:
                ItemDropMgr.AddBox();
                PlayBoxAni();
                UIManager.instance.showAlertTip("获得宝箱");
                break;
            case RandomMissionType.CoinBag:
                // Stopping and restarting by name keeps at most one flight coroutine per award
                // type running.
                StopCoroutine("MoveToCoinBagSprite");
                StartCoroutine("MoveToCoinBagSprite");
                UIManager.instance.showAlertTip("获得钱袋");
                break;
            case RandomMissionType.PropItem:
                StopCoroutine("MoveToPropItemSprite");
                // The integer overload of Random.Range excludes its upper bound, so the prop type
                // is 1, 2 or 3.
                StartCoroutine("MoveToPropItemSprite", UnityEngine.Random.Range(1, 4));
                break;
            case RandomMissionType.Xiaobai:
                break;
        }
    }


    void Update()
    {
        float SDT = Time.deltaTime;
        // Cooldowns advance only while the game is in its run state, so a pause freezes every
        // countdown icon.
        if (LTUIInterface.instance.mInf.IsGameRunState() == true)
        {
            for (int i = 0; i < propCount; i++)
            {
                tmpPropItem = PropManger.items[i];
                if (tmpPropItem.isCDing)
                {
                    tmpPropItem.Update(SDT);
                }
            }

                if (equipRemainTime > 0)
                {
                    equipRemainTime -= SDT;
                    // The icon fill is the fraction of cooldown left: a 10 second cooldown with 4
                    // seconds remaining shows 0.4.
                    equipSkillCDIcon.fillAmount = equipRemainTime / equipSkillCdTime;
                }
                if (petRemainTime > 0)
                {
                    petRemainTime -= SDT;
                    petSkillCdIcon.fillAmount = petRemainTime / petSkillCdTime;
                }
            
            if (weaponRemainTime > 0)
            {
                weaponRemainTime -= SDT;
                WeaponSkillCDICon.fillAmount = weaponRemainTime / weaponSkillCD;
            }
        }

        // This is the fallback for the resume countdown: if the panel is still up after 3 seconds,
        // it is hidden and the game resumes. Setting beginCount to 4 keeps this branch from
        // running again.
        if (beginCount < 4 && pauseTimeObj.activeSelf)
        {
            timeFromPause += SDT;
            if (timeFromPause >= 3)
            {
                pauseTimeObj.SetActive(false);
                ltuiInterface.ResumeGame();
                beginCount = 4;
                timeFromPause = 0;
            }
        }

        if (isComboShow)
        {
            // Measured from the latest shot kill. The label grows from 1 to comboScale over
            // comboChangeTime and shrinks back by twice that time: with scale 2 and 0.2 seconds,
            // it is 1.5 at 0.1s, 2 at 0.2s, 1.5 at 0.3s and 1 at 0.4s.
            timeSnap = Time.time - comboStartTime;
            if (timeSnap >= comboWaitTime)
            {
                isComboShow = false;
                comboObject.SetActive(false);
                comboCount = 0;
            }
            else
            {
                if (timeSnap <= comboChangeTime)
                {
                    comboLabel.transform.localScale = Vector3.one * (1 + timeSnap / comboChangeTime * (comboScale - 1));
                }
                else if (timeSnap <= comboChangeTime * 2)
                {
                    comboLabel.transform.localScale = Vector3.one * (comboScale - (timeSnap / comboChangeTime - 1) * (comboScale - 1));
                }
            }
        }
        // Each slider moves a fixed share (three times the frame time) of the gap toward its
        // target, so it eases out rather than moving at a constant speed.
        if (towerSliderValue != towerSlider.value)
        {
            towerSlider.value = Mathf.Lerp(towerSlider.value, towerSliderValue, SDT * 3);
        }
        if (mosterFeeSliderValue != monsterFeeSliser.value)
        {
            monsterFeeSliser.value = Mathf.Lerp(monsterFeeSliser.value, mosterFeeSliderValue, SDT * 3);
        }
        if (gloryProcessValue != gloryProcess.value)
        {
            gloryProcess.value = Mathf.Lerp(gloryProcess.value, gloryProcessValue, SDT * 3);
        }
        if (hasTowerToturialCache)
        {
            // Tutorial text is timed per wave. Wave 2 waits waveWaitTime[1] seconds after its
            // alert, and a wave past the end of the array uses the last entry. The text is shown
            // once, and then curWaveId is cleared.
            if (curWaveId > 0 && ltuiInterface.IsGameRunState() && ltuiInterface.IsTowerTutorial && ltuiInterface.gameModel != GameModel.怪兽大乱斗)
            {
                timeDistanceFromWave += Time.deltaTime;
                float waitTime;
                if (curWaveId > waveWaitTime.Length)
                {
                    waitTime = waveWaitTime[waveWaitTime.Length - 1];
                }
                else
                {
                    waitTime = waveWaitTime[curWaveId - 1];
                }
                if (timeDistanceFromWave > waitTime)
                {
                    mGuidUI.ShowTextPanel((UITutorialType)curWaveId);
                    curWaveId = -1;
                }
            }
        }

        // The idle monitor runs only while this panel is on top, so time spent in dialogs does not
        // count toward the exit.
        if(ltuiInterface.gameModel == GameModel.怪兽大乱斗 && UIManager.instance.GetTopPanel()==this.gameObject){
            MonsterModelTouchMonitor();
        }
        // The cycle alternates: hidden for petHideTime, then shown. The first show lasts
        // petShowTime, and each hide loads petShowTime * 6 for the next show. With 6 and 8 that
        // gives 8s hidden, 6s shown, 8s hidden, 36s shown, and so on.
        if (pushPetId != -1 && startPush)
        {
            if (pushFlag)
            {
                tempShowTime -= Time.deltaTime;
                if (tempShowTime <= 0)
                {
                    tempShowTime = petShowTime*6;
                    pushFlag = false;
                    PlayPushPetHide();
                }
            }
            else
            {
                tempHideTime -= Time.deltaTime;
                if (tempHideTime <= 0)
                {
                    tempHideTime = petHideTime;
                    pushFlag = true;
                    PlayPushPetShow();
                }
            }
        }

        // Unlike the skill cooldowns above, these four run whether or not the game is in its run
        // state. Each flag clears once its time reaches zero.
        if (isCdingBom)
        {
            tempBombTime -= Time.deltaTime;
            TowerSkills.SuperBombCdIcon.fillAmount = tempBombTime / TowerSkills.SuperBombCD;
            if (tempBombTime <= 0)
            {
                isCdingBom = false;
            }
        }
        if (isCdingMiss)
        {
            tempMissileTime -= Time.deltaTime;
            TowerSkills.MissileCdIcon.fillAmount = tempMissileTime / TowerSkills.MissileCD;
            if (tempMissileTime <= 0)
            {
                isCdingMiss = false;
            }
        }
        if (isCdingShie)
        {
            tempShieldTime -= Time.deltaTime;
            TowerSkills.SuperShieldCdIcon.fillAmount = tempShieldTime / TowerSkills.SuperShieldCD;
            if (tempShieldTime <= 0)
            {
                isCdingShie = false;
            }
        }
        
        if (isCdingMonM)
        {
            tempMonsterMissileTime -= Time.deltaTime;
            TowerSkills.MonsterMissileCdIcon.fillAmount = tempMonsterMissileTime / TowerSkills.MonsterMissileCD;
            if (tempMonsterMissileTime <= 0)
            {
                isCdingMonM = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Space)) {
            weaponRemainTime = 0;
            WeaponSkillCDICon.fillAmount = 0;
            equipRemainTime = 0;
            equipSkillCDIcon.fillAmount = 0;
            petRemainTime = 0;
            petSkillCdIcon.fillAmount = 0;
        }
    }

    /// <summary>
    /// 三十秒不发射子弹，显示提示语，四十五秒之后退出
    /// </summary>
    private void MonsterModelTouchMonitor()
    {
        // Any touch or held mouse button resets the idle time and hides the warning.
        int count = Input.touchCount;
        if (count > 0 || Input.GetMouseButton(0))
        {
            dontTouchTime = 0f;
            if (dontTouchTimeLabel.gameObject.activeSelf)
            {
                dontTouchTimeLabel.gameObject.SetActive(false);
            }
        }
        else
        {
            dontTouchTime += Time.deltaTime;
            // After 30 idle seconds the warning shows the whole seconds left: at 32.4 seconds it
            // reads 12. Past 45 seconds the run exits, and the return skips the label update.
            if (dontTouchTime > 30)
            {
                if (dontTouchTime > 45)
                {
                    ExitGame();
                    return;
                }
                else if (!dontTouchTimeLabel.gameObject.activeSelf)
                {
                    dontTouchTimeLabel.gameObject.SetActive(true);
                }
                dontTouchTimeLabel.text = "[-][ff0000]" + ((int)(45f - dontTouchTime)) + "秒[-]内不发射子弹，自动返回到结算界面";
            }
        }
    }

    IEnumerator ShowExitTipLabel()
    {
        isShowExitTip = true;
        dontTouchTimeLabel.gameObject.SetActive(true);
        dontTouchTimeLabel.text = "";
        monsterGuidLabel.text = "";
        // Types the text one character per step, with each wait being 0.1 seconds multiplied by
        // the time scale. isShowExitTip is true while the typing is in progress.
        char[] charactors = exitTipContent.ToCharArray();
        for (int i = 0; i < charactors.Length; i++)
        {
            dontTouchTimeLabel.text += charactors[i];
            yield return new WaitForSeconds(0.1f * Time.timeScale);
        }
        isShowExitTip = false;
    }

    private void InitExitTimeLabel()
    {
        dontTouchTime = 0;
        dontTouchTimeLabel.gameObject.SetActive(false);
    }

    private void ExitGame()
    {
        // Closes the pause and level panels and this panel, and pauses the game before the result
        // panel for the mode is shown.
        UIManager.instance.HidePanel("GamePausePanel");
        ltuiInterface.PauseGame();
        UIManager.instance.HidePanel("ModelLevelGamePanel");
        UIManager.instance.HidePanel("GameRunPanel");
        if (LTUIInterface.instance.mInf.isTutorial())
            UIManager.instance.HidePanel("TutorialPanel");
        if (LTUIInterface.instance.gameModel == GameModel.怪兽大乱斗)
        {
            UIManager.instance.ShowPanel("MonsterModelResultPanel", 0);
        }
        if (LTUIInterface.instance.gameModel == GameModel.无尽模式)
        {
            UIEndlessGamePanel.Hide();
        }
    }

    public void SetEnemyShow(bool isShow)
    {
        targetEnemy.SetActive(isShow);
    }
    
    public void ShowTargetEnemy(Vector3 position, int distance)
    {
        // The main camera is looked up lazily and cached. If there is none, the marker is left
        // where it is.
        if (mainCamera == null)
        {
            if (Camera.main == null)
            {
                return;
            }
            else
            {
                mainCamera = Camera.main;
            }
        }
        Vector3 screenVec = mainCamera.WorldToScreenPoint(position);
        // Maps the target's screen point into HUD space with the same centring and scale used
        // throughout, and shows the distance in metres.
        targetEnemy.transform.localPosition = new Vector3((screenVec.x - Screen.width * 0.5f) * screenXScale, screenVec.y * screenYScale - 640, 0f);
        enenyDistance.text = distance + "米";
    }
    
    public void ShowTargetEnemy(int distance)
    {
        // This overload pins the marker at a fixed spot near the top instead of following the
        // target.
        targetEnemy.transform.localPosition = new Vector3(0,350,0);
        enenyDistance.text = distance + "米";
    }

    public void SetCrossShow(bool isShow)
    {
        cross.SetActive(isShow);
    }

    /// <summary>
    /// 更新准心中的持续下弹和重复下弹的值
    /// </summary>
    /// <param name="load">Load.</param>
    /// <param name="flash">Flash.</param>
    public void SetCroseePosition(Vector3 pos, bool load, bool flash)
    {
        // The crosshair and loading sprites are swapped only when the load state changes, so
        // repeated calls with the same state leave them alone.
        if (isLoad != load)
        {
            crossSprite.gameObject.SetActive(!load);
            loadSprite.gameObject.SetActive(load);
            isLoad = load;
        }
        if (isFlash != flash)
        {
            isFlash = flash;
        }
        cross.transform.localPosition = new Vector3((pos.x - Screen.width * 0.5f) * screenXScale, pos.y * screenYScale - 640, 0);
    }

    public void UpdateCross(bool load, bool flash)
    {
        if (isLoad != load)
        {
            crossSprite.gameObject.SetActive(!load);
            loadSprite.gameObject.SetActive(load);
            isLoad = load;
        }
    }

    public void OnPause()
    {
        // No pause is taken while a tutorial or the guide content is showing.
        if (ltuiInterface.mInf.isTutorial() || mGuidUI.rlContent.activeSelf)
        { //打开了教程引导面板
        }
        else if (LTUIInterface.instance.PauseGame())
        {
            SDKManager.instance.sdkInstance.OnGamePause();
            PauseUI.Show(EnterPauseType.PauseSuccess);
            if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
            {
                JoymengManager.instance.logSender.sendConsumeLog(GetCoinUseInDaLuanDou(), 2, -1);
                ResetCoinUseInDaLuanDou();
            }
        }
    }

    #region 道具技能使用
    private void UseMagnet()
    {
        PropManger.UseProp(PropType.Magnet);
    }
    #endregion

    private void UseShield()
    {
        PropManger.UseProp(PropType.Shield);
    }

    public void UsePropSkill()
    {
        // The checks run in a set order: resume countdown, a skill already running, then the click
        // log, then death, IsRoleWhite and cooldown. Clicks blocked by the first two are never
        // logged.
        if (pauseTimeObj.activeSelf)
        {
            return;
        }
        if (ltuiInterface.mInf.IsSkilling() || !ltuiInterface.SkillAvailable)
        {
            return;
        }
        JoymengManager.instance.logSender.SendPageLog(false, "游戏运行界面", "使用装备技能按钮", "");
        if (curLife == 0 )
        {
            return;
        }

        if ( GameDataManager.getVali(G_DataType.IsRoleWhite) == 1 )
        {
            return;
        }
        equipId = EquipmentManager.instance.GetEquipidByRole(GameDataManager.getVali(G_DataType.CurrentRoleId));
        if (equipRemainTime > 0)
        {
            return;
        }
        equipItem = ItemManager.instance.GetItem(equipId);
        // With no equipment owned, the game is paused and the equipment screen opened instead of
        // firing.
        if (equipItem.Count <= 0)
        {
            ltuiInterface.PauseGame();
            EquipmentUI.Show(equipId, 0, EquipmentUI.EnterEquipType.gamerun);
        }
        else
        {
            // The cooldown filled in by UseSkill is replaced with the equipment manager's value
            // before it starts counting down.
            bool isUse = LTUIInterface.instance.mInf.UseSkill((int)RoleSkillType.EquipSkill, 1, ref equipSkillCdTime);
            if (isUse)
            {
                // If the pet is on screen it slides out, and the next show gets the long duration.
                // Otherwise the push cycle is switched off until FinishSkill turns it back on.
                if (pushFlag)
                {
                    pushFlag = false;
                    PlayPushPetHide();
                    tempShowTime = petShowTime * 6;
                }
                else {
                    this.startPush = false;
                }

                MusicManager.instance.PlayRoleSkill(GameDataManager.getCurrentRoleIndex());
                equipSkillCdTime = EquipmentManager.instance.GetCurEquipCD();
                equipRemainTime = equipSkillCdTime;
                // resetFlag tells FinishSkill to show the endless reward position again once the
                // skill ends.
                if(UIEndlessGamePanel.instance!=null && UIEndlessGamePanel.instance.IsRewardPosVisible()){
                    resetFlag = true;
                    UIEndlessGamePanel.instance.ShowRewardPos(false);
                }
            }
        }
    }

    public void UsePetSkill()
    {
        if (pauseTimeObj.activeSelf)
        {
            return;
        }

        if (ltuiInterface.mInf.IsSkilling() || !ltuiInterface.SkillAvailable)
        {
            return;
        }
        JoymengManager.instance.logSender.SendPageLog(false, "游戏运行界面", "使用宠物技能按钮", "");
        if (curLife == 0 )
        {
            return;
        }

        if (GameDataManager.getVali(G_DataType.IsRoleWhite) == 1 )
        {
            return;
        }
        int petId = GameDataManager.getVali(G_DataType.CurrentPetId, -1);
        // The guided path, armed by picking up pet id 0, skips the cooldown check. It restores the
        // time scale, starts the pet cooldown, closes the guide and brings back the weapon button
        // that the pickup hid.
        if (isEquipGuid)
        {
            isEquipGuid = false;
            Time.timeScale = 1;
            
            petSkillCdTime = PetManager.SharedPetManager().GetPetAttribute(petId).GetSkillCD();
            petRemainTime = petSkillCdTime;
            mGuidUI.Show(false);
            int roleIndex = roleId - 100;
            int roleWeaponId = roleIndex + 300;
            if (ItemManager.instance.GetItem(roleWeaponId).Count > 0)
            {
                WeaponSkllBtn.SetActive(true);
                
            }else{
				 if ( GameDataManager.getVali(G_DataType.CurrentTaskIndex) == 4) {
				       WeaponSkllBtn.SetActive(true);
				 }
            }
            ltuiInterface.mInf.UsePetSkill();
            isPetSkilling = true;

        }
        else
        {
            if (petRemainTime > 0)
            {
                return;
            }
            
            
            // With no pet deployed the skill cannot fire. The hint is shown only when pet item 31
            // is owned.
            if (petId == -1)
            {
                if (ItemManager.instance.GetItem(31).Count > 0)
                {
                    UIManager.instance.showAlertTip("宠物出战后即可使用技能！");
                }
                return;
            }
            else
            {
                ltuiInterface.mInf.UsePetSkill();
                petSkillCdTime = PetManager.SharedPetManager().GetPetAttribute(petId).GetSkillCD();
                petRemainTime = petSkillCdTime;
                isPetSkilling = true;

                if (UIEndlessGamePanel.instance != null && UIEndlessGamePanel.instance.IsRewardPosVisible())
                {
                    resetFlag = true;
                    UIEndlessGamePanel.instance.ShowRewardPos(false);
                    // Marks that the pet skill hid the reward position, so FinishSkill restores it
                    // after one second.
                    usePetFlag = true;
                }
            }
        }
    }
    /// <summary>
    /// Cooldown length and remaining time of the weapon skill. Update turns their ratio into the
    /// icon fill.
    /// </summary>
    private float weaponSkillCD=0;
    private float weaponRemainTime = 0f;
    /// <summary>
    /// Set by OnPickUpWeaponEvent so the next weapon click runs the guided path.
    /// </summary>
    private bool isWeaponGuid = false;
    /// <summary>
    /// Blocks the weapon skill while a pet skill runs, and for one second after FinishSkill.
    /// </summary>
    private bool isPetSkilling = false;
    private bool resetFlag = false;

    private int leftRoleId = -1;
    private int rightRoleId = -1;
    public void UseWeaponSkill()
    {
        if (pauseTimeObj.activeSelf)
        {
            return;
        }
        // The weapon skill also waits for any pet skill to finish, not only for the generic
        // skilling state.
        if (ltuiInterface.mInf.IsSkilling() || !ltuiInterface.SkillAvailable || isPetSkilling)
        {
            return;
        }
        if (curLife == 0 || GameDataManager.getVali(G_DataType.IsRoleWhite) == 1 || weaponRemainTime > 0)
        {
            return;
        }
        JoymengManager.instance.logSender.SendPageLog(false, "游戏运行界面", "使用武器技能按钮", "");
        // This local shadows the roleId field and is read again from game data.
        int roleId = GameDataManager.getVali(G_DataType.CurrentRoleId);

        int roleIndex = roleId - 100 ;
        int roleWeaponId = roleIndex + 300;
       
        RoleWeaponConfig  roleWeaponConfig = RoleWeaponManager.instance.GetWeaponConfigById(roleWeaponId);
        
        // The guided path skips the ownership check. It fixes the weapon in hand, starts the
        // cooldown and fires the skill.
        if (isWeaponGuid)
        {
            isWeaponGuid = false;
            Time.timeScale = 1;
            weaponSkillCD = roleWeaponConfig.GetCurLevelCD();
            weaponRemainTime = weaponSkillCD;
            mGuidUI.Show(false);
            ltuiInterface.mInf.TakeWeapon();
            ltuiInterface.IsRoleTakeWeapon = true;//固定武器的显示和隐藏
            ltuiInterface.mInf.UseWeaponSkill();
        }
        else
        {
            // A weapon that is not owned opens the weapon panel with the game paused.
            if (ItemManager.instance.GetItem(roleWeaponId).Count == 0)
            {
                ltuiInterface.PauseGame();
                UIRoleWeaponPanel.Show(roleWeaponId, EnterRoleWeapon.GameRunPanel);
            }
            else
            {
                if (pushFlag)
                {
                    pushFlag = false;
                    PlayPushPetHide();
                    tempShowTime = petShowTime * 6;
                }
                else {
                    this.startPush = false;
                }
                // The cooldown starts only if the interface reports that the skill actually fired.
                if (ltuiInterface.mInf.UseWeaponSkill())
                {
                    weaponSkillCD = roleWeaponConfig.GetCurLevelCD();
                    weaponRemainTime = weaponSkillCD;
                }
                if(UIEndlessGamePanel.instance!=null && UIEndlessGamePanel.instance.IsRewardPosVisible()){
                    resetFlag = true;
                    UIEndlessGamePanel.instance.ShowRewardPos(false);
                }
            }
        }
    }

    public void FinishSkill()
    {
        Debug.Log("技能施放结束");
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);
        // Re-allows the pet push cycle past task 5, since the skill handlers may have switched it
        // off.
        if (currentTaskIndex > 5)
        {
            startPush = true;
        }
        if (isPetSkilling)
        {
            // Clears isPetSkilling one second later, so the weapon skill stays blocked a little
            // past the end of the pet skill.
            StartCoroutine("delayShowWeaponPanel");
        }
        if (resetFlag)
        {
            resetFlag = false;
            if (usePetFlag)
            {
                StartCoroutine("delayReset");
            }
            else
            {
                UIEndlessGamePanel.instance.ShowRewardPos(true);
            }
        }
    }

    IEnumerator delayShowWeaponPanel()
    {
        yield return new WaitForSeconds(1f);
        isPetSkilling = false;
    }

    IEnumerator delayReset()
    {
        yield return new WaitForSeconds(1f);
        UIEndlessGamePanel.instance.ShowRewardPos(true);
        usePetFlag = false;
    }
    private void resetSkillCD()
    {
        equipRemainTime = 0;
        equipSkillCDIcon.fillAmount = equipRemainTime;
        petRemainTime = 0;
        petSkillCdIcon.fillAmount = petRemainTime;
        weaponRemainTime = 0;
        WeaponSkillCDICon.fillAmount = weaponRemainTime;
    }
    public void ShowPushPetPanel()
    {
        // Once the player is dead the push panel is not opened.
        if (curLife<=0)
        {
            Debug.Log("游戏已结束");
            return;
        }

        ltuiInterface.PauseGame();
        PushJDPanel.Show(pushPetId, PushJDPanel.EnterPushMode.Normal);



        JoymengManager.instance.logSender.SendPageLog(false, "游戏运行界面", "点击推送宠物按钮", "");
    }
    //

    private float tempMonsterMissileTime = 0;
    
    public void UseMissileClick()
    {
      
        // Either missile cooldown blocks the click, so switching mode mid-cooldown does not allow
        // a second missile.
        if (isCdingMonM||isCdingMiss||curLife ==0)
            return;
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);
        // In the missile tutorial, aiming starts with no item used and no pause.
        if (mGuidUI.tutorialType == UITutorialType.missile)
        {
            isClickMissile = true;
            StartCoroutine("MissileCroesAni");
            missileArea.gameObject.SetActive(true);
        }
        else if (IsGuidStopProp())
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
        }
        else
        {
            int itemid = (int)SpecialItemID.missileSkill;
            Item item = ItemManager.instance.GetItem(itemid);
            if (item.Count > 0)
            {
                // Turret fire is switched off while aiming. UseMissileRelease switches it back on
                // when the missile is launched.
                LTUIInterface.instance.mInf.SetFortShoot(false);
                isClickMissile = true;
                StartCoroutine("MissileCroesAni");
                missileArea.gameObject.SetActive(true);
                ItemManager.instance.UseItem(itemid, 1);
                GameDataManager.addCostItem((ItemID)itemid, 1);
            }
            else
            {
                // With no missiles left, the game pauses and offers a bundle of 4. Money pays
                // through PaymentManager; otherwise the price item is spent, and if that fails the
                // shortfall is bought first and LackCurrencyResult adds the missiles without
                // firing one, since its callback is null.
                ltuiInterface.PauseGame();
                LogSender.SaveIntentPayInfo(PayReason.Pause, itemid, -1, 4, PayPos.GameRunUI);
                int price = item.price;
                PayConfigItem curCfg = PayConfigManager.getPayConfig(price);
                PayPrice payPrice = PayTools.GetPrice(price);
                NoticeUI.Show("是否立即购买" + 4 + "个" + item.name + "?", delegate(bool result)
                {
                    if (result == true)
                    {
                        if (payPrice.payType == PayType.Money)
                        {
                            PaymentManager.instance.StartBuyItem(-1, itemid, 4, OnBuyMissileResult);
                        }
                        else
                        {
                            if (ItemManager.instance.UseItem(payPrice.itemId, payPrice.payNum))
                            {
                                ItemManager.instance.AddItem(itemid, 4);
                                OnBuyMissileResult(true, -1, -1);
                            }
                            else
                            {
                                _superPropId = itemid;
                                _superPropNum = 4;
                                _superPropPrice = payPrice;
                                _superPropCallback = null;
                                PaymentManager.instance.StartBuyItem(-1, payPrice.itemId, payPrice.lessBuyNum, LackCurrencyResult);
                            }
                        }
                    }
                    else
                    {
                        ltuiInterface.ResumeGame();
                    }
                }, curCfg, true, 0, "确定");
            }
        }

    }

    public void ShowPropPackageResult(bool result,int itemid)
    {
    }

    IEnumerator MissileCroesAni()
    {
        Vector3 mousePosition;
        while (isClickMissile)
        {
            mousePosition = Input.mousePosition;
            // The aim marker follows the pointer each frame until a release clears isClickMissile.
            missileArea.transform.localPosition = new Vector3((mousePosition.x - Screen.width * 0.5f) * screenXScale, mousePosition.y * screenYScale - 640, 0);
            yield return new WaitForEndOfFrame();
        }
    }

    public void UseMissileRelease()
    {
        Vector3 releasedPosition = Input.mousePosition;
        // In the tutorial the release must land inside the guide rect, given as screen fractions
        // measured from the top. Rect (0.25, 0.25, 0.5, 0.5) on 1280x720 gives x 320 to 960 and y
        // 180 to 540 after the flip; outside that, the aim is cancelled without firing.
        if (mGuidUI.tutorialType == UITutorialType.missile)
        {
            float releasdX = releasedPosition.x;
            float releasdY = releasedPosition.y;
            float minX = (mGuidUI.missileRect.x) * Screen.width;
            float maxX = (mGuidUI.missileRect.width) * Screen.width + minX;
            float maxY = Screen.height - (mGuidUI.missileRect.y) * Screen.height;
            float minY = maxY - mGuidUI.missileRect.height * Screen.height;
            if (releasdX < minX || releasdX > maxX || releasdY < minY || releasdY > maxY)
            {
                isClickMissile = false;
                missileArea.transform.localPosition = new Vector3(-700f, 0f, 0f);
                missileArea.gameObject.SetActive(false);
                return;
            }
            mGuidUI.EndTowerTutorial();
        }

        // A release with no aim in progress does nothing.
        if (!isClickMissile)
            return;
        isClickMissile = false;
        // The marker is parked off to the left before it is hidden.
        missileArea.transform.localPosition = new Vector3(-700f, 0f, 0f);
        missileArea.gameObject.SetActive(false);
        MusicManager.instance.PlayUseMagnet();
        ltuiInterface.mInf.UseMissile(releasedPosition);
        LTUIInterface.instance.mInf.SetFortShoot(true);
        
        // The cooldown used depends on the game mode, matching the two flags UseMissileClick
        // checks.
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            tempMonsterMissileTime = TowerSkills.MonsterMissileCD;
            isCdingMonM = true;
        }
        else
        {
            tempMissileTime = TowerSkills.MissileCD;
            isCdingMiss = true;
        }
        
    }

    void PlayMissileSound()
    {
        MusicManager.instance.PlayMissileBoom();
    }

    void OnBuyMissileResult(bool result, int cid,int num)
    {
        // Counts a tower prop purchase and resumes the game whatever the result. The currency
        // paths of the other props reuse it as their after-purchase step.
        ltuiInterface.TowerPropBuyCount +=1;
        ltuiInterface.ResumeGame();
    }

    private float tempMissileTime = 0;
    public void UseSuperBomp()
    {
        if (isCdingBom||curLife ==0)
            return;
        int itemid = (int)SpecialItemID.superBompSkill;
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);
        // Using the bomb also dismisses the bomb hint button.
        CloseSuperBombGuidBtn();
        if (mGuidUI.tutorialType == UITutorialType.bomb)
        {
            // In the bomb tutorial the bomb fires with no item used and no cooldown, then the
            // tutorial step ends.
            MusicManager.instance.PlayUseBomb();
            ltuiInterface.mInf.UseSuperBomp();
            mGuidUI.EndTowerTutorial();
        }
        else if (IsGuidStopProp())
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
        }
        else
        {
            Item item = ItemManager.instance.GetItem(itemid);
            if (item.Count > 0)
            {
                tempBombTime = TowerSkills.SuperBombCD;
                isCdingBom = true;
                MusicManager.instance.PlayUseBomb();
                ltuiInterface.mInf.UseSuperBomp();
                ItemManager.instance.UseItem(itemid, 1);
                GameDataManager.addCostItem((ItemID)itemid, 1);
            }
            else
            {
                // Same purchase flow as the missile, with a bundle of 2. After a currency purchase
                // UseSuperBomp calls itself again, now finds stock, and uses one with its
                // cooldown.
                ltuiInterface.PauseGame();
                LogSender.SaveIntentPayInfo(PayReason.Pause, itemid, -1, 2, PayPos.GameRunUI);
                int price = item.price;
                PayConfigItem curCfg = PayConfigManager.getPayConfig(price);
                PayPrice payPrice = PayTools.GetPrice(price);
                NoticeUI.Show("是否立即购买" + 2 + "个" + item.name + "?", delegate(bool result)
                {
                    if (result == true)
                    {
                        if (payPrice.payType == PayType.Money)
                        {
                            PaymentManager.instance.StartBuyItem(-1, itemid, 2, OnBuyBombResult);
                        }
                        else
                        {
                            if (ItemManager.instance.UseItem(payPrice.itemId, payPrice.payNum))
                            {
                                ItemManager.instance.AddItem(itemid, 2);
                                OnBuyMissileResult(true, -1, -1);
                                UseSuperBomp();
                            }
                            else
                            {
                                _superPropId = itemid;
                                _superPropNum = 2;
                                _superPropPrice = payPrice;
                                _superPropCallback = UseSuperBomp;
                                PaymentManager.instance.StartBuyItem(-1, payPrice.itemId, payPrice.lessBuyNum, LackCurrencyResult);
                            }
                        }
                    }
                    else
                    {
                        ltuiInterface.ResumeGame();
                    }
                }, curCfg, true, 0, "确定");
            }
        }
    }

    void LackCurrencyResult(bool result,int cid,int nums)
    {
        // The game resumes first, so the follow-up action runs in a live game. The price is spent
        // and the item added only when the currency purchase succeeded.
        ltuiInterface.TowerPropBuyCount +=1;
        ltuiInterface.ResumeGame();
        if (result)
        {
            ItemManager.instance.UseItem(_superPropPrice.itemId, _superPropPrice.payNum);
            ItemManager.instance.AddItem(_superPropId, _superPropNum);
            if (_superPropCallback != null)
            {
                _superPropCallback();
            }
        }
    }

    private void UsePropsSkill(int _itemid, UITutorialType guidType)
    {
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);
        if (mGuidUI.tutorialType == guidType)
        {
            PlaySkillAndMusic(_itemid);
            mGuidUI.EndTowerTutorial();
        }
        else if (ltuiInterface.IsTowerTutorial || currentTaskIndex != 1 && ltuiInterface.IsCallUltraTutorial)
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
        }
        else
        {
            Item item = ItemManager.instance.GetItem(_itemid);
            int icurnCount = item.Count;
            if (icurnCount <= 0)
            {
                ltuiInterface.PauseGame();
                LogSender.SaveIntentPayInfo(PayReason.Pause, _itemid, -1, 2, PayPos.GameRunUI);
                int price = item.price;
                PayConfigItem curCfg = PayConfigManager.getPayConfig(price);
                PayPrice payPrice = PayTools.GetPrice(price);
                NoticeUI.Show("是否立即购买" + 2 + "个" + item.name + "?", delegate(bool result)
                {
                    if (result == true)
                    {
                        if (payPrice.payType == PayType.Money)
                        {
                            PaymentManager.instance.StartBuyItem(-1, _itemid, 2, OnBuyBombResult);
                        }
                        else
                        {
                            if (ItemManager.instance.UseItem(payPrice.itemId, payPrice.payNum))
                            {
                                ItemManager.instance.AddItem(_itemid, 2);
                                OnBuyMissileResult(true, -1, -1);
                            }
                            else
                            {
                                PaymentManager.instance.StartBuyItem(-1, payPrice.itemId, payPrice.lessBuyNum, OnBuyBombResult);
                            }
                        }
                    }
                    else
                    {
                        ltuiInterface.ResumeGame();
                    }
                }, curCfg, true, 0, "确定");
            }
            else
            {
                PlaySkillAndMusic(_itemid);
                ItemManager.instance.UseItem(_itemid, 1);
                GameDataManager.addCostItem((ItemID)_itemid, 1);
            }
        }
    }

    private bool IsGuidStopProp()
    {
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);

        // && binds tighter than ||, so props are blocked in the tower tutorial, or in the call
        // tutorial at any task except 1, and never in 怪兽大乱斗. For example, task 1 during the call
        // tutorial does not block.
        return (ltuiInterface.IsTowerTutorial || currentTaskIndex != 1 && ltuiInterface.IsCallUltraTutorial) && !(ltuiInterface.gameModel == GameModel.怪兽大乱斗);
    }

    private void PlaySkillAndMusic(int itemId)
    {
        if (itemId == (int)SpecialItemID.missileSkill)
        {
            isClickMissile = true;
            StartCoroutine("MissileCroesAni");
            missileArea.gameObject.SetActive(true);
        }
        else if (itemId == (int)SpecialItemID.superBompSkill)
        {
            MusicManager.instance.PlayUseBomb();
            ltuiInterface.mInf.UseSuperBomp();
        }
        else if (itemId == 3)
        {
            MusicManager.instance.PlayUseShield();
            ltuiInterface.mInf.UseSuperShield();
        }
    }

    void BuyPropItem(int buyItemId, PayPrice price, int nums, CallBack_Void_B callback=null)
    {
        _buyPropId = buyItemId;
        _buyPropPrice = price;
        _buyPropNums = nums;
        _buyPropCallback = callback;
        // For a money purchase the item is used afterwards unless it is a missile, which needs
        // aiming. After a currency purchase _useAfterBuy is false.
        if (price.payType == PayType.Money)
        {
            _useAfterBuy = (buyItemId == (int)SpecialItemID.missileSkill) ? false : true;
            PaymentManager.instance.StartBuyItem(-1, buyItemId, nums, BuyPropResult);
        }
        else
        {
            if (ItemManager.instance.UseItem(price.itemId, price.payNum))
            {
                _useAfterBuy = false;
                ItemManager.instance.AddItem(buyItemId, nums);
                BuyPropResult(true, -1, nums);
            }
            else
            {
                // When the currency falls short, the shortfall is bought first, then BuyPropItem
                // runs again and can now spend the currency.
                PaymentManager.instance.StartBuyItem(-1, price.itemId, price.lessBuyNum, (bool buyResult, int cid, int num) =>
                {
                    if (buyResult)
                    {
                        _useAfterBuy = buyItemId != (int)SpecialItemID.missileSkill;
                        BuyPropItem(buyItemId, price, nums, null);
                    }
                    else
                    {
                        LTUIInterface.instance.ResumeGame();
                    }
                });
            }
        }
    }

    void BuyPropResult(bool result,int cid,int num)
    {
        if (result)
        {
            if (_buyPropCallback != null)
            {
                _buyPropCallback(_useAfterBuy);
            }
        }
        else
        {
            ltuiInterface.ResumeGame();
        }
    }

    void OnBuyBombResult(bool result, int cid,int num)
    {
        // On success the bomb is retried immediately, and it now finds stock.
        ltuiInterface.TowerPropBuyCount +=1;
        ltuiInterface.ResumeGame();
        if (result)
        {
            UseSuperBomp();
        }
    }

    public void UpgradeWeapon()
    {
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);
        if (IsGuidStopProp())
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
            return;
        }
        else
        {
            int roleId = GameDataManager.getCurrentRoleId();
            int weaponId = UIWeaponManager.instance.GetWeaponIdByRole(roleId);
            ltuiInterface.PauseGame();
            // Suppresses coin event handling while the weapon screen is open.
            gameIsPause = true;
            WeaponUI.Show(weaponId, PayPos.GameRunUI, EnterWeaponFrom.Game, 0);
           
        }
    }
    
    public void UseSuperShield()
    {

        if (isCdingShie ||curLife == 0)
            return;
        // Item id 3 is used as the super shield throughout: the count label, PlaySkillAndMusic and
        // here.
        int itemid = 3;//先写死
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);

        if (GameDataManager.getVali(G_DataType.IsRoleWhite) == 1)
        {
            return;
        }

        if (IsGuidStopProp())
        {
            UIManager.instance.showAlertTip("引导结束后即可使用");
        }
        else
        {
            Item item = ItemManager.instance.GetItem(itemid);
            int icurnCount = item.Count;
            if (icurnCount > 0)
            {
                tempShieldTime = TowerSkills.SuperShieldCD;
                isCdingShie = true;
                MusicManager.instance.PlayUseShield();
                ltuiInterface.mInf.UseSuperShield();
                ItemManager.instance.UseItem(itemid, 1);
                GameDataManager.addCostItem((ItemID)itemid, 1);
            }
            else
            {
                // Same purchase flow as the bomb, with a bundle of 2. Successful purchases call
                // UseSuperShield again so the shield fires at once.
                ltuiInterface.PauseGame();
                LogSender.SaveIntentPayInfo(PayReason.Pause, itemid, -1, 2, PayPos.GameRunUI);
                int price = item.price;
                PayConfigItem curCfg = PayConfigManager.getPayConfig(price);
                PayPrice payPrice = PayTools.GetPrice(price);
                string content = "是否立即购买" + 2 + "个" + item.name + "?";
                NoticeUI.Show(content, delegate (bool result)
                {
                    if (result == true)
                    {
                        if (payPrice.payType == PayType.Money)
                        {
                            PaymentManager.instance.StartBuyItem(-1, itemid, 2, OnBuyShieldResult);
                        }
                        else
                        {
                            if (ItemManager.instance.UseItem(payPrice.itemId, payPrice.payNum))
                            {
                                ItemManager.instance.AddItem(itemid, 2);
                                OnBuyMissileResult(true, -1, -1);
                                UseSuperShield();
                            }
                            else
                            {
                                _superPropId = itemid;
                                _superPropNum = 2;
                                _superPropPrice = payPrice;
                                _superPropCallback = UseSuperShield;
                                PaymentManager.instance.StartBuyItem(-1, payPrice.itemId, payPrice.lessBuyNum, LackCurrencyResult);
                            }
                        }
                    }
                    else
                    {
                        ltuiInterface.ResumeGame();
                    }
                }, curCfg, true, 0, "确定");
            }
        }
    }

    public void ChangeButtonDepth()
    {
        // Raises the button of the current tutorial step to depth 15 and drops buttons from
        // earlier steps to 14, so the guided button draws on top.
        if(mGuidUI.tutorialType == UITutorialType.missile){
            UIManager.SetDepth(15, missileBtn.transform, true , true);
        }else if(mGuidUI.tutorialType == UITutorialType.bomb){
            UIManager.SetDepth(15, bombBtn.transform, true , true);
            UIManager.SetDepth(14, missileBtn.transform, false, true);
        }else if(mGuidUI.tutorialType == UITutorialType.Shoot){
            UIManager.SetDepth(14, bombBtn.transform, false , true);
            UIManager.SetDepth(14, missileBtn.transform, false, true);
        }
    }

    void OnBuyShieldResult(bool result, int cid, int num)
    {
        ltuiInterface.TowerPropBuyCount +=1;
        ltuiInterface.ResumeGame();
        if (result)
        {
            UseSuperShield();
        }
    }

    private void UpdateDiamond()
    {
    }

    public void ShowTowerSkillModel()
    {
        // The normal skill bar slides off over 1.5 seconds, and the mode-specific bar tweens in.
        TweenPosition.Begin(normalSkill,1.5f,new Vector3(170f,0f,0f));
        leftSkill.SetActive(false);
        petModelPos.gameObject.SetActive(false);
        Debug.Log("ShowTowerSkillModel");
        if (ltuiInterface.gameModel == GameModel.LevelModel)
        {
            Debug.Log("LevelModel");
            towerSkill.SetActive(true);

            TweenPosition.Begin(towerSkill, 2f, new Vector3(0, 170, 0));
            towerSliderObj.SetActive(true);
            // The call button appears after 1.1 seconds, while the 2 second tower tween is still
            // running.
            Invoke("ShowCallBtn", 1.1f);
        }
        else if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            Debug.Log("怪兽大乱斗");
            monsterSkill.SetActive(true);

            TweenPosition.Begin(monsterSkill, 2f, new Vector3(0, 280, 0));
            coinBox.SetActive(false);
            monsterFeeObj.SetActive(true);
            Hearts.gameObject.SetActive(false);
            gloryInfoObj.SetActive(true);
            // In 怪兽大乱斗 the hearts give way to the fee and glory displays. The glory timer starts,
            // the coin dials reset to 0, and lastCoinCount takes the current coins as its
            // baseline, so only later drops trigger cost popups.
            StartCoroutine("AddMonsterTime");
            InitMonsterModerUI();

            if(MonsterTypeManager.instance.GetMonsterModelType() == MonsterModelType.话费赛){
                MusicManager.instance.PlayHundredCanCharge();
            }
            ShowCoinNums(0);
            lastCoinCount = GameDataManager.getVali(G_DataType.currentMoney);
        }

    }

    public void ConfirmTowerSkillNormal()
    {

        // An active slider marks that the tower bar is already up. Otherwise the bar is placed at
        // its final position without tweens.
        if (!towerSliderObj.activeSelf)
        {
            towerSkill.SetActive(true);
            towerSliderObj.SetActive(true);
            towerSkill.transform.localPosition = new Vector3(0, 170, 0);
            ShowCallBtn();
        }
    }

    public void ShowCallBtn()
    {
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);

        // In level mode with a task index above 0, only XP levels get the call button.
        if (currentTaskIndex > 0)
        {
            ModelLevelGameMessage modelMessage = ModelLevelManager.instance.getModelLevelGameMessage(false);
            if (modelMessage.levelType != LevelType.LevelType_XP && ltuiInterface.gameModel == GameModel.LevelModel)
            {
                return;
            }
        }

        // Tasks 4 and up, or a negative task, show the button outside both tutorials: task 3 gets
        // nothing here, while ShowCallUltraGuid accepts it.
        if ((currentTaskIndex >= 4 || currentTaskIndex < 0) && !ltuiInterface.IsCallUltraTutorial)
        {
            if (!ltuiInterface.IsTowerTutorial)
            {
                callUltraBtn.SetActive(true);
                leftCallTs.ResetToBeginning();
                leftCallTs.PlayForward();
                rightCallTs.ResetToBeginning();
                rightCallTs.PlayForward();
            }
        }
    }


    public void CallNPCAutom(int roleid, int isRight)
    {
        HideShowCallGuidObj();
        // Resumes the game the chooser paused and ends the call tutorial if it was running.
        ltuiInterface.ResumeGame();
        if (ltuiInterface.IsCallUltraTutorial)
        {
            ltuiInterface.IsCallUltraTutorial = false;
            mGuidUI.EndTowerTutorial();
        }
        if (isRight == 1)
        {
			// Right-side ids are roles: 102 becomes index 3. Left-side ids are pets: 33 becomes
			// index 3. The called id is stored so the chooser and the call guide can exclude it.
			ltuiInterface.mInf.CallNPCAutom(isRight, roleid-100  + 1);
			rightRoleId = roleid;
            rightCallSprite.gameObject.SetActive(false);
        }
        else
        {
            int petindex = roleid - 31 + 1;
            ltuiInterface.mInf.CallNPCAutom(isRight, petindex);
            leftCallSprite.gameObject.SetActive(false);
            leftRoleId = roleid;
        }
    }

    public void ShowLeftChoseUltraUI()
    {
        // Continues if the pause succeeded or the call tutorial is running. The tutorial then
        // moves on to its role-selection step.
        if (!LTUIInterface.instance.PauseGame() && !ltuiInterface.IsCallUltraTutorial)
        {
            return;
        }
        else
        {
            UltramanChooseUI.Show(0,leftRoleId,rightRoleId,CallNpc);
        }
        if (ltuiInterface.IsCallUltraTutorial)
        {
            mGuidUI.EndTowerTutorial();
            mGuidUI.ShowTextPanel(UITutorialType.slectRole);
        }
    }

    public void ShowRightChoseUltraUI()
    {
        if (!LTUIInterface.instance.PauseGame() && !ltuiInterface.IsCallUltraTutorial)
        {
            return;
        }
        else
        {
            UltramanChooseUI.Show(1, leftRoleId, rightRoleId, CallNpc);
        }
        if (ltuiInterface.IsCallUltraTutorial)
        {
            mGuidUI.EndTowerTutorial();
            mGuidUI.ShowTextPanel(UITutorialType.slectRole);
        }
    }

    public void CallPetFight()
    {
    }

    public void BuyPetResult(bool result)
    {
        if (result)
        {
            // Loaded pet models are indexed by pet id minus 31. A loaded pet is called at once;
            // otherwise the pet download starts, with DownloadPetResult as its callback.
            if (PetModelManager.SharedPetModelManager().m_PetGameModels[downLoadPetId - 31] != null)
            {
                ltuiInterface.ResumeGame();
                CallNPCAutom(downLoadPetId, 0);
            }
            else
            {
                // If OpenEgg returns false, the download UI is shown instead.
                if (!PetRewardManager.SharedPetRewardManager().OpenEgg(downLoadPetId, DownloadPetResult))
                {
                    DownloadPetUI.Show(OpenDownloadUIFrom.默认, 500);
                }
            }
        }
        else
        {
            ltuiInterface.ResumeGame();
        }
    }
    
    private int downLoadPetId = -1;
    
    private void DownloadPetResult()
    {
        DownloadPetUI.Hide();
        ltuiInterface.ResumeGame();
        CallNPCAutom(downLoadPetId, 0);
    }

    public void CallNpc(int callId, int isRight)
    {
        Debug.Log("roleid is " + callId + " isRight is " + isRight);
        HideShowCallGuidObj();
        if (isRight == 1)
        {
            // A right-side role is called directly when owned, at task 3, or in the call tutorial;
            // otherwise the unlock view decides and resumes on refusal.
            if (ItemManager.instance.GetItem(callId).Count > 0 || GameDataManager.getVali(G_DataType.CurrentTaskIndex) == 3 || ltuiInterface.IsCallUltraTutorial)
            {
                CallNPCAutom(callId, isRight);
            }
            else
            {
                LockRoleViewUI.Show(callId, EnterLockRoleRrom.FromGameRun, UIManager.instance.GetTopPanelZ()+500,delegate(bool result) {
                    if (result) {
                        CallNPCAutom(callId, isRight);
                    } 
                    else 
                    {
                       ltuiInterface.ResumeGame();
                    }
                });
            }
        }
        else
        {
            // A left-side pet needs to be owned and loaded to be called at once. An owned pet that
            // is not loaded goes through the download path, and an unowned one goes through the
            // unlock view first.
            if (ItemManager.instance.GetItem(callId).Count > 0 && PetModelManager.SharedPetModelManager().IsLoadPetModel(callId))
            {
                CallNPCAutom(callId, isRight);
            }
            else if (ItemManager.instance.GetItem(callId).Count > 0 && !PetModelManager.SharedPetModelManager().IsLoadPetModel(callId))
            {
                downLoadPetId = callId;
                BuyPetResult(true);
            }
            else
            {
                LockRoleViewUI.Show(callId, EnterLockRoleRrom.FromGameRun,UIManager.instance.GetTopPanelZ()+500, delegate(bool result) {
                    if (result) {
                        downLoadPetId = callId;
                        BuyPetResult(true);
                    } 
                    else 
                    {
                        ltuiInterface.ResumeGame();
                    }
                });
            }
        }
    }
    TweenPosition[] towertps;
    public void ShowTowerAlertLabel(int weaveId, int monsterNum, int maxWave)
    {
        // The first TweenPosition plays the alert's entry here, and OnTowerAlertHaf plays the
        // second, so that method relies on this one having filled towertps first.
        towertps = towerAlertObj.GetComponents<TweenPosition>();
        towerAlertObj.gameObject.SetActive(true);
        towertps[0].ResetToBeginning();
        towertps[0].PlayForward();
        if (weaveId == maxWave  && ltuiInterface.gameModel != GameModel.怪兽大乱斗)
        {
            towerAlertLabel.text = "最后一波敌人即将来临";
        }
        else
        {
            towerAlertLabel.text = "第" + weaveId + "波敌人即将来临";
        }
        if (ltuiInterface.gameModel != GameModel.怪兽大乱斗)
        {
            Invoke("ShowCallGuidObj",2f);
        }
        totalWave = maxWave;
        nowTowerIndex = weaveId;
        // Shows waves already cleared: wave 3 of 5 reads "2/5" and sets the slider target to 0.4,
        // capped at 1.
        waveLabel.text = (weaveId-1)+"/"+maxWave;
        towerSliderValue = (float)(weaveId-1) / (float)maxWave;
        curWaveKillMonster = 0;
        curWaveMonsterNum = monsterNum;
        if (towerSliderValue >= 1)
        {
            towerSliderValue = 1;
        }
        // Starts the per-wave tutorial timer that Update checks.
        if (ltuiInterface.IsTowerTutorial)
        {
            curWaveId = weaveId;
            timeDistanceFromWave = 0;
        }
        
    }
    public void OnTowerAlertHaf()
    {
        towertps[1].ResetToBeginning();
        towertps[1].PlayForward();
    }

    public void HideTowerAlertLabel()
    {
        towerAlertObj.SetActive(false);
    }

    //
    public void ShowDriverButton()
    {
        DriverButton.SetActive(true);
    }

    public void OnDriverClick()
    {
        DriverButton.SetActive(false);
        ltuiInterface.mInf.CallWeapon();
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            // With zero coins the static coin box is shown and cost popups are enabled at once.
            // Otherwise the coin-box animation starts after 1.5 seconds.
            int coincount = ItemManager.instance.GetItem(ItemID.Coin).Count;
            if (coincount == 0)
            {
                ShowZereCoin();
                coinAniFinish = true;
            }
            else
                Invoke("ShowMonsterCoinBoxAni", 1.5f);
        }
    }

    public void ShowCallUltraGuid()
    {
        int currentTaskIndex = GameDataManager.getVali(G_DataType.CurrentTaskIndex);

        if (currentTaskIndex > 0)
        {
            ModelLevelGameMessage modelMessage = ModelLevelManager.instance.getModelLevelGameMessage(false);
            if (modelMessage.levelType != LevelType.LevelType_XP && ltuiInterface.gameModel == GameModel.LevelModel)
            {
                return;
            }
        }

        // Unlike ShowCallBtn, task 3 is accepted here. The button appears at full scale, and the
        // call tutorial adds its guide text and voice line.
        if (currentTaskIndex < 3)
        {
            return;
        }
        if (!ltuiInterface.IsTowerTutorial)
        {
            callUltraBtn.SetActive(true);
            leftCallTs.transform.localScale = Vector3.one;
            rightCallTs.transform.localScale = Vector3.one;
            if (ltuiInterface.IsCallUltraTutorial)
            {
               mGuidUI.ShowTextPanel(UITutorialType.callUltra);
               MusicManager.instance.PlayCallUltraGuid();
            }
        }
    }
    private IEnumerator MoveToBoxSprite()
    {
        yield return null;
    }

    private IEnumerator MoveToBingGanSprite(int type)
    {
        yield return null;
    }

    private IEnumerator MoveToElectricSprite()
    {
        Vector3 startPosition = playerPositionInScreen;
        // The start point is the player point with centre offsets only, no HUD scaling. The sprite
        // then moves 3 * deltaTime of the remaining distance each frame until it is within 0.02
        // world units.
        electricSprite.transform.localPosition = new Vector3(startPosition.x - Screen.width * 0.5f, startPosition.y - Screen.height * 0.5f, 0f);
        electricSprite.gameObject.SetActive(true);
        while (Vector3.Distance(electricSprite.transform.position, electricTarget.transform.position) > 0.02f)
        {
            electricSprite.transform.position = Vector3.Lerp(electricSprite.transform.position, electricTarget.transform.position, Time.deltaTime * 3f);
            // Yielding a plain value waits for the next frame.
            yield return 1;
        }
        electricSprite.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
    }

    private IEnumerator MoveToCoinBagSprite()
    {
        yield return null;
    }

    private IEnumerator MoveToPropItemSprite(int type)
    {
        yield return null;
    }

    public void PlayBingGanAni(string type_data_num)
    {
        StopCoroutine("MoveToBingGanSprite");
        int type = 0;
        string[] s_type_num = type_data_num.Split('_');
        // Input is expected as "type_data_num", for example "1_12_50" gives type 1, data type 12
        // and amount 50, and adds the amount to that data type. Any other number of parts leaves
        // type at 0 and adds nothing. A non-numeric part throws from int.Parse.
        if (s_type_num.Length == 3)
        {
            type = int.Parse(s_type_num[0]);
            g_data_type = int.Parse(s_type_num[1]);
            g_data_num = int.Parse(s_type_num[2]);
            GameDataManager.addVal((G_DataType)(g_data_type), g_data_num);
        }
        StartCoroutine("MoveToBingGanSprite", type);
    }

    public void PlayBoxAni()
    {
        StopCoroutine("MoveToBoxSprite");
        StartCoroutine("MoveToBoxSprite");
    }

    public void PlayElectricAni(int pickId)
    {
        // Pick id 11 has its own sprite; other ids map to numbered sprites offset by 6, so id 8
        // uses suffix 2.
        if (pickId == 11)
        {
            electricSprite.spriteName = "sqdl_xinpian";
        }
        else
        {
            electricSprite.spriteName = "sqdl_yuanjian_" + (pickId - 6);
        }
        StopCoroutine("MoveToElectricSprite");
        StartCoroutine("MoveToElectricSprite");
    }

    void UseProp(PropType type)
    {
        if (type == PropType.Magnet)
        {
            UseMagnet();
        }
        else if (type == PropType.Shield)
        {
            UseShield();
        }
    }
      
    void UpdatePropNum()
    {
        magnetNum.text = ItemManager.instance.GetItem(ItemID.GuidItem_Magnet).Count.ToString();
        shieldNum.text = ItemManager.instance.GetItem(ItemID.GuidItem_Shield).Count.ToString();
        superbombNum.text = ItemManager.instance.GetItem((int)SpecialItemID.superBompSkill).Count.ToString();
        superShieldNum.text = ItemManager.instance.GetItem(3).Count.ToString();
        // Both missile labels show the same missile item count.
        missileNum.text = monsterMissileNum.text = ItemManager.instance.GetItem((int)SpecialItemID.missileSkill).Count.ToString();
    }

    public void UpdateWeaponLevel()
    {
        //武器强化数字
        int weaponId = UIWeaponManager.instance.GetCurWeaponId();
        int icurnEvoLevel = UIWeaponManager.instance.GetEvoLevel(weaponId);
        // Shows the evolution level while the weapon can still be upgraded, and the maxed text
        // otherwise. Both the normal and monster labels get the same text.
        if (UIWeaponManager.instance.CanWeaponUpgrade(weaponId))
        {
            weaponLevel.text = monsterWeaponLevel.text =  "等级 " + icurnEvoLevel ;
        }
        else
        {
            weaponLevel.text = monsterWeaponLevel.text = "已满级";

        }
    }

    void UpdateHearts()
    {
        maxLife = ltuiInterface.GetRoleLevel(roleId);
        // First shows exactly maxLife heart children and hides the rest, skipping missing names,
        // then colours them the way OnPlayerHurt does.
        for (int i = 0; i < Hearts.childCount; i++)
        {
            Transform t = Hearts.FindChild("heart" + (i + 1));
            if (t != null)
            {
                t.gameObject.SetActive(i < maxLife);
            }
        }
        for (int i = 0; i < maxLife; i++)
        {
            UISprite spt = Hearts.FindChild("heart" + (i + 1)).GetComponent<UISprite>();
            if (i < curLife)
            {
                if (i < 2)
                {
                    spt.spriteName = "yx_xuetiaolanse";
                }
                else
                {
                    spt.spriteName = "yx_xuetiaohuangse";
                }
            }
            else
            {
                spt.spriteName = "yx_xuetiaokongdi";
            }
            spt.MakePixelPerfect();
        }
    }

    void OnClose()
    {
        OnPause();
    }
    private void RefreshCollectCoin()
    {
        int curCoinNum = GameDataManager.getVali(G_DataType.currentMoney);
        // The coin label is written only until the 怪兽大乱斗 guide has run. After that the rolling
        // digit dials show the coins.
        if (!isShowMonsterGuid)
        {
            currentCoin.text = curCoinNum.ToString();
        }
        
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗)
        {
            if (isShowMonsterGuid)
            {
                ShowCoinNums(curCoinNum);
                // The second coin-box tween runs while coins are below 1000. When coins reach 1000
                // it stops and the box scale is reset once.
                if (curCoinNum < 1000)
                {
                    coinBoxTs[1].enabled = true;
                }
                else
                {
                    if (coinBoxTs[1].enabled)
                    {
                        coinBoxTs[1].enabled = false;
                        coinBox.transform.localScale = Vector3.one;
                    }
                }
            }
        }
    }

    private int lastCoinCount = 0;

    public void OnCoinCollectEvent(object sender, GameEvent evt)
    {
        if (!gameIsPause)
        {
            RefreshCollectCoin();
            int coinCount = GameDataManager.getVali(G_DataType.currentMoney);
            // A drop in coins is read as a spend and may spawn a cost popup. Rises only move the
            // baseline.
            if (coinCount < lastCoinCount)
            {
                showCoinCost();
            }
            lastCoinCount = coinCount;
        }
    }

    private void showCoinCost()
    {
        if (coinAniFinish)
        {
            // Only every second spend spawns a popup, and each popup shows a fixed cost of 5.
            showNumFlag = !showNumFlag;
            if (showNumFlag)
            {
                GameObject number = Instantiate(CoinNumPrefab) as GameObject;

                number.transform.parent = costCoinContainer;
                number.transform.localPosition = CoinNumPos;
                number.transform.localRotation = Quaternion.identity;
                number.transform.localScale = Vector3.one;

                CostCoinNum costNum = number.GetComponent<CostCoinNum>();
                costNum.ShowCostNum(5);
            }
        }
    }

    public void OnCoinBoxMoveEnd()
    {
        coinAniFinish = true;
    }

	public void OnItemCountChangeEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent itemEvent = evt as ItemCountChangeEvent;
        Item changeItem = ItemManager.instance.GetItem(itemEvent.itemId);
        // Prop items refresh the counts, fee items refresh the fee bar, and in 怪兽大乱斗 the coin item
        // is mirrored into currentMoney.
        if (changeItem.tag == "prop")
        {
            UpdatePropNum();
        }
        if (itemEvent.itemId == ItemID.PropItem_MonsterCoin || itemEvent.itemId == ItemID.PropItem_MonsterDiamond)
        {
            RefreshMonsterFee();
        }
        if (ltuiInterface.gameModel == GameModel.怪兽大乱斗 && changeItem.itemId == (int)ItemID.Coin)
        {
            GameDataManager.setVal(G_DataType.currentMoney, changeItem.Count);
        }

        // Gaining the current role's weapon puts it in the role's hands straight away.
        if (changeItem.tag == "roleWeapon")
        {
            int roleWeaponId = roleId - 100 + 300;
            if (changeItem.itemId == roleWeaponId)
            {
                ltuiInterface.mInf.TakeWeapon();
            }
        }
    }

	public void OnPickUpPetEvent(object sender, GameEvent evt)
    {
        PickUpPetEvent petEvent = evt as PickUpPetEvent;
        int petId = petEvent.petId;
		Debug.Log("pick petid is "+petId);
        // Pet id 0 starts the equip guide: the pet button is shown, and UsePetSkill's guided path
        // is armed. The weapon button is hidden whether or not the weapon is owned, and only when
        // task 4 in the unowned case.
        if (petId == 0)
        {
            petSkillBtn.SetActive(true);
            petModelPos.gameObject.SetActive(false);
            pickUpId = 0;
            mGuidUI.Show(true);
            isEquipGuid = true;
            int roleIndex = roleId - 100;
            int roleWeaponId = roleIndex + 300;
            
            if (ItemManager.instance.GetItem(roleWeaponId).Count > 0) {
                WeaponSkllBtn.SetActive ( false );
            }
			else{
				if ( GameDataManager.getVali(G_DataType.CurrentTaskIndex) == 4) {
				       WeaponSkllBtn.SetActive ( false );
			   }
			}

        }
        else if (petId == 5)
        {
            petSkillBtn.SetActive(true);
            petModelPos.gameObject.SetActive(false);
        }
    }

    public void OnPicKUpPropEvent(object sender, GameEvent evt)
    {
    }

    public void OnPickUpWeaponEvent(object sender, GameEvent evt)
    {
        Debug.Log("pick up Weapon");
        WeaponSkllBtn.SetActive(true);
        // Arms the guided weapon path and clears its cooldown so the guided use fires at once.
        pickUpId = 1;
        mGuidUI.Show(true);
        isWeaponGuid = true;
        weaponSkillCD = 0;
    }

    public void OnKillMonsterEvent(object sender, GameEvent evt)
    {
        KillMosterEvent killEvent = evt as KillMosterEvent;        
        // Non-shoot kills pop a random word sprite. Shoot kills feed the combo and the wave
        // progress: with 10 monsters and 5 waves each kill adds 0.02, so a cleared wave adds 0.2.
        if (!killEvent.isShoot)
        {
            ShowKillMonsterSprite();
        }
        else
        {
            ShowCombo();
            curWaveKillMonster ++;
            towerSliderValue += 1f / (float)curWaveMonsterNum / (float)totalWave;
            
        }
        killMonsterLabel.text =  GameDataManager.getVali(G_DataType.KillMonsterCounter).ToString();

    }
    
    public void ShowCombo()
    {
        isComboShow = true;
        comboStartTime = Time.time;
        comboCount++;
        comboObject.SetActive(true);
        comboLabel.ShowContent(comboCount.ToString());
        // Every fifth combo earns a reward sprite whose index counts the fives: combo 10 gives
        // index 2.
        if (comboCount % 5 == 0)
        {
            CreateComboReward(comboCount / 5);
        }
    }

    public void CreateComboReward(int rewardIndex)
    {
        if (comboRewardPrefab != null)
        {
            GameObject comboReward = NGUITools.AddChild(comboRewardPos, comboRewardPrefab);
            UISprite sprite = comboReward.GetComponent<UISprite>();
            sprite.spriteName = "txt_dashatesha" + rewardIndex;
            sprite.MakePixelPerfect();
            // The reward sprite is sized to its texture and then enlarged by 20 percent.
            sprite.SetDimensions((int)(sprite.width * 1.2f), (int)(sprite.height * 1.2f));
        }
    }

    public string[] killSpriteName;
    private float comboStartTime = 0f;
    void ShowKillMonsterSprite()
    {
        if (killSpritePrefab == null)
        {
            return;
        }
        GameObject killSpriteObj = NGUITools.AddChild(killPos, killSpritePrefab);
        UISprite sprite = killSpriteObj.GetComponent<UISprite>();

        // Random.Range on ints excludes the maximum, so every name in killSpriteName can be picked
        // and the offsets lie within the kill rect.
        sprite.spriteName = killSpriteName[UnityEngine.Random.Range(0, killSpriteName.Length)];
        sprite.MakePixelPerfect();
        int randomX = UnityEngine.Random.Range(-killRectX, killRectX);
        int randomY = UnityEngine.Random.Range(-killRectY, killRectY);
        killSpriteObj.transform.localPosition = new Vector3(randomX, randomY, 0);
        int randomRotation = UnityEngine.Random.Range(5, 15);
        // The sprite tilts 5 to 14 degrees toward the side it spawned on, then floats up
        // killMoveDistance over 0.2 seconds.
        killSpriteObj.transform.localEulerAngles = new Vector3(0, 0, randomX > 0 ? randomRotation : -randomRotation);
        TweenPosition.Begin(killSpriteObj.gameObject, 0.2f, new Vector3(randomX, randomY + killMoveDistance, 0));
    }
    
    private bool isComboShow = false;
    private float timeSnap = 0;
    public void DestroyShield()
    {
        PropManger.DestroyShield();
    }

    public GameObject bulletDemage;

    public void ShowBulletDamage(int demage, Vector3 position,bool isCrit)
    {
        GameObject damage = NGUITools.AddChild(this.gameObject, bulletDemage);
        
        Vector3 screenVec = _camera.WorldToScreenPoint(position);
        damage.transform.localPosition = new Vector3((screenVec.x - Screen.width * 0.5f) * screenXScale,  screenVec.y * screenYScale - 640, 0f);
        UILabel label = damage.GetComponent<UILabel>();
        if (label != null)
        {
            // Crits show in red and normal hits in yellow, at the hit's projected HUD position.
            label.color = isCrit ? Color.red : Color.yellow;
            label.text = demage + "";
        }
    }
    
    public void CreateClick(Vector3 createPosition,int id,float time){
        
    }
    
    public void showpanel()
    {
        LTUIInterface.instance.ShowTestPetPanl();
    }

    public GameObject pauseTimeObj;
    public UILabel pauseTimeLabel;
    public TweenScale numScale;

    private int beginCount;

    public void ShowPauseTimeCount()
    {
        // Shows 3 and moves on to 2. Each further call to ShowPauseCountAni shows the next number,
        // then the start text at 0, and at -1 it hides the panel and resumes. Update also resumes
        // after 3 seconds if the sequence stalls.
        beginCount = 3;
        pauseTimeObj.SetActive(true);
        ShowPauseCountAni();
    }

    public void ShowPauseCountAni()
    {
        if (beginCount == 0)
        {
            pauseTimeLabel.text = "开始!";
        }
        else if (beginCount == -1)
        {
            //结束倒数 继续游戏
            pauseTimeObj.SetActive(false);
            ltuiInterface.ResumeGame();
            beginCount = 4;
            timeFromPause = 0;
            return;
        }
        else
            pauseTimeLabel.text = beginCount.ToString();
        MusicManager.instance.PlayPauseCount();
        numScale.ResetToBeginning();
        numScale.PlayForward();
        beginCount--;
    }
    
    
    public void ShowMonsterRewardAni(int itemId,int count,Vector3 worldPosition)
    {
        Debug.Log("ShowMonsterRewardAni itemid"+itemId);
        if (itemId == (int)ItemID.PropItem_MonsterCoin)
        {
            MonsterCoinPanel.Show(ItemManager.instance.GetItem(ItemID.PropItem_MonsterCoin).Count + count);
            MusicManager.instance.PlayGetMonsterFee();
        }
        if (itemId == (int)ItemID.PropItem_MonsterDiamond)
        {
            MonsterCoinPanel.Show(ItemManager.instance.GetItem(ItemID.PropItem_MonsterDiamond).Count + count);
        }
        if (itemId == (int)ItemID.Coin)
        {

            bool havexiao = false;
            // Drops of 50 coins or more pass true to the coin sound.
            if (count >= 50)
            {
                havexiao = true;
            }
            MusicManager.instance.PlayDropCoin(havexiao);
        }
        
        Vector3 screenVec = _camera.WorldToScreenPoint(worldPosition);
        // Hidden reward items are reused before a new one is created.
        foreach (MonsterRewardItem rewardAni in monsterRewardAnis)
        {
            if (rewardAni == null)
            {
                continue;
            }
            if (rewardAni.isHide)
            {
                rewardAni.gameObject.SetActive(true);
                rewardAni.isHide = false;
                rewardAni.transform.localPosition = new Vector3((screenVec.x - Screen.width * 0.5f) * screenXScale, screenVec.y * screenYScale - 640, 0f);
                rewardAni.itemid = itemId;
                rewardAni.count = count;
                rewardAni.GetComponent<UISprite>().spriteName = ItemManager.instance.GetItem(itemId).spriteName;
                rewardAni.StartAni();
                return;
            }
        }
        //正常
        GameObject rewardObject = Instantiate(monsterPropPrefab) as GameObject;
        rewardObject.transform.parent = this.transform;
        UISprite sprite = rewardObject.GetComponent<UISprite>();
        sprite.spriteName = ItemManager.instance.GetItem(itemId).spriteName;
        UI_TransformExtension.SetMaxScale(sprite, 70);
        rewardObject.transform.localPosition = new Vector3((screenVec.x - Screen.width * 0.5f) * screenXScale, screenVec.y * screenYScale - 640, 0f);
        MonsterRewardItem rewardTmp = rewardObject.GetComponent<MonsterRewardItem>();
        rewardTmp.itemid = itemId;
        rewardTmp.count = count;
        rewardTmp.StartAni();
        monsterRewardAnis.Add(rewardTmp);
    }

    private void DestroyAllMonsterRewardSprite()
    {
        foreach (MonsterRewardItem rewardAni in monsterRewardAnis)
        {
            if (rewardAni == null)
            {
                continue;
            }
            Destroy(rewardAni);
        }
        monsterRewardAnis.Clear();
        monsterRewardAnis = new List<MonsterRewardItem>();
    }

    private bool isShowMonsterGuid = false;

    /// <summary>
    /// 初始化怪兽大乱斗UI
    /// </summary>
    private void InitMonsterModerUI()
    {
        int nowCoinCount = ItemManager.instance.GetItem(ItemID.Coin).Count;
        // Snaps the dials to the current coins without rolling and syncs currentMoney to the coin
        // item.
        lastCoinNum = nowCoinCount;
        InitCoinsNum(nowCoinCount);
        GameDataManager.setVal(G_DataType.currentMoney, nowCoinCount);
        RefreshGloryInfo();
        RefreshMonsterFee();
    }
    
    private Dictionary<int,GameObject> monsterProps =new Dictionary<int, GameObject>(); 

    /// <summary>
    /// 播放金币动画
    /// </summary>
    /// <param name="nums"></param>
    public void ShowCoinNums(int nums)
    {
        //做一个数据量的判断
        int length = rotateAnis.Length;
        rotateAnis[length - 1].gameObject.SetActive(nums > 1000000);
        int digit = 0;
        for (int i = 0; i < length; i ++)
        {
            // Each dial takes one decimal digit: with 7 dials, 1234 gives 4, 3, 2, 1, 0, 0, 0. The
            // last dial is shown only above one million.
            digit = (nums / (int)Mathf.Pow(10, i)) % 10;
            rotateAnis[i].targetNum = digit;
        }
    }

    public void ShowCoinNumChange(int changeCount)
    {
        GameObject labelObj = NGUITools.AddChild(coinParentPos, coinChangeLabel);
        UILabel label = labelObj.GetComponent<UILabel>();
        if (changeCount > 0)
        {
            label.text = "+" + changeCount;
        }
        else
        {
            label.text = "" + changeCount;
        }
    }

    private void InitCoinsNum(int nums)
    {
        //做一个数据量的判断
        int length = rotateAnis.Length;
        rotateAnis[length - 1].gameObject.SetActive(nums > 1000000);
        int digit = 0;
        for (int i = 0; i < length; i++)
        {
            digit = (nums / (int)Mathf.Pow(10, i)) % 10;
            // Same digit split as ShowCoinNums, but each dial is moved with MoveToNum instead of
            // setting its target.
            rotateAnis[i].MoveToNum(digit);
        }
    }

    //勇者信息
    private void RefreshGloryInfo()
    {
        gloryLevelLabel.text = MonsterModelManager.instance.GetGloryLevel()+"";
        gloryNameLabel.text = MonsterModelManager.instance.GetGloryName(0);
        gloryProcessValue = MonsterModelManager.instance.GetNextLvelProcess();
    }

    private void RefreshMonsterFee()
    {
        int cur = 0;
        switch (MonsterTypeManager.instance.GetMonsterModelType())
        {
            case MonsterModelType.话费赛:
                cur = ItemManager.instance.GetItem(ItemID.PropItem_MonsterCoin).Count;
                break;
            case MonsterModelType.钻石赛:
                cur = ItemManager.instance.GetItem(ItemID.PropItem_MonsterDiamond).Count;
                break;
        }
        // The fee is shown out of 100: 37 items give slider 0.37 and label "37/100". Other mode
        // types leave it at 0.
        mosterFeeSliderValue = cur / 100f;
        monsterFeeLabel.text = cur + "/100";
    }
    private float mosterFeeSliderValue = 0;
    private float gloryProcessValue = 0;
    private int lastCoinNum = -1;


    #region 入侵模式
    private IEnumerator AddMonsterTime()
    {
        float thisSecond = 0;
        while (true)
        {
            // Frame time adds up here, and every full 60 seconds the mode time goes up by one and
            // the glory info is refreshed. The loop runs until OnDisable stops it.
            thisSecond += Time.deltaTime;
            if (thisSecond >= 60)
            {
                thisSecond = 0;
                MonsterModelManager.instance.MonsterModelTime +=1;
                RefreshGloryInfo();
            }
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    private bool _changeCoinFlag = false;

    #region 怪兽大乱斗方法
    //材料购买
    public void BuyMonsterModelCoin()
    {
        // The flag blocks a second dialog and is cleared as soon as the dialog is answered, not
        // when the payment finishes.
        if(IsShowMonsterBuyCoinPanel){
            return;
        }
        IsShowMonsterBuyCoinPanel =true;
        bool isPause = ltuiInterface.PauseGame();
        PayConfigItem curCfg = PayConfigManager.getPayConfig(53);
        string content = "是否立即购买60000金币?";
        NoticeUI.Show(content, delegate(bool result) {
            if (result) {
                LogSender.SaveIntentPayInfo(PayReason.Pause, 2, -1, -1, PayPos.GameRunUI);
                PaymentManager.instance.StartBuyItem(100, 2, 60000, delegate (bool buyResult, int cid, int num) {
                    // The game resumes only if this call was the one that paused it. After the
                    // purchase currentMoney is set from the item count.
                    if (isPause)
                    {
                        ltuiInterface.ResumeGame();
                    }
                    GameDataManager.setVal(G_DataType.currentMoney,ItemManager.instance.GetItem(ItemID.currentMoney).Count);
                });
            }
            else
            {
                if (isPause)
                {
                    ltuiInterface.ResumeGame();
                }
            }
            IsShowMonsterBuyCoinPanel =false;
        }, curCfg, true, 0, "确定");
    }

    private bool IsShowMonsterBuyCoinPanel = false;

    public void ShowStoreUI()
    {
        ltuiInterface.OpenStoreUIOnGame();
    }

    public void ShowSuperBombGuidBtn()
    {
        superBombGuidBtn.SetActive(true);
        // The hint hides itself after 3 seconds. UseSuperBomp also hides it.
        Invoke("CloseSuperBombGuidBtn",3f);
    }
    private void CloseSuperBombGuidBtn(){
        superBombGuidBtn.SetActive(false);
    }

    //怪兽币消除动画
    private void ShowMonsterCoinBoxAni()
    {
        coinBox.SetActive(true);
        coinBox.transform.localPosition = new Vector3(0f, 550f, 0f);
        // The box's scale tweens are found lazily if none were assigned, and the first one plays
        // as the box appears at the top.
        if (coinBoxTs == null || coinBoxTs.Length == 0)
        {
            coinBoxTs = coinBox.GetComponents<TweenScale>();
        }
        coinBoxTs[0].ResetToBeginning();
        coinBoxTs[0].PlayForward();
        monsterSkill.SetActive(true);
        StartCoroutine("ShowMonsterCoinCostAni");
    }

    private void ShowZereCoin()
    {
        // With zero coins the count-down intro is skipped. The guide flag is set so
        // RefreshCollectCoin drives the dials from now on.
        isShowMonsterGuid = true;
        coinBox.SetActive(true);
        if (coinBoxTs == null || coinBoxTs.Length == 0)
        {
            coinBoxTs = coinBox.GetComponents<TweenScale>();
        }
        coinBox.transform.localPosition = new Vector3(-204, -184, 0f);
    }

    private IEnumerator ShowMonsterCoinCostAni()
    {
        int targetCount = ItemManager.instance.GetItem(ItemID.Coin).Count;
        float lerpTime = 0;
        // Starting at 100 makes sure the count-down loop is entered. The sequence is: wait, start
        // the guide text, wait, mark the guide shown, count down, set the dials, wait
        // coinBoxDelyTime, then tween the box from wherever it stands.
        int nowCount = 100;
        yield return new WaitForSeconds(1f);
        ShowGuidContent();//开始怪兽大乱斗指南
        yield return new WaitForSeconds(1f);
        isShowMonsterGuid = true;
        coinAni.ShowCoinAni();
        MusicManager.instance.PlayMonsterCostCoin();
        while (nowCount > 0)
        {
            lerpTime += Time.deltaTime * coinLabelChangeSpeed;
            // The count runs from targetCount down to 0 as lerpTime goes from 0 to 1. With
            // coinLabelChangeSpeed 1 that takes about one second, and the loop ends once the
            // truncated value reaches 0. If targetCount is already 0 the loop runs one frame only.
            nowCount = (int)Mathf.Lerp((float)targetCount, 0, lerpTime);
            currentCoin.text = (nowCount).ToString();
            yield return new WaitForEndOfFrame();
        }
        ShowCoinNums(targetCount);
        yield return new WaitForSeconds(coinBoxDelyTime);

        TweenPosition tp = coinBox.GetComponent<TweenPosition>();
        tp.from = coinBox.transform.localPosition;
        tp.ResetToBeginning();
        tp.PlayForward();
        monsterGuidLabel.gameObject.SetActive(false);
    }

    //怪兽文本
    private string monsertGuidContent = "本模式下，子弹消耗等于金币消耗";
    private int monsterIndex = 0;

    public void ShowGuidContent()
    {
        StartCoroutine("ShowMonsterModelGuidContent");
    }

    private IEnumerator ShowMonsterModelGuidContent()
    {
        monsterGuidLabel.gameObject.SetActive(true);
        monsterGuidLabel.text = "";
        // Types the guide text one character per step. monsterIndex counts the characters typed.
        char[] charactors = monsertGuidContent.ToCharArray();
        for (int i = 0; i < charactors.Length; i ++)
        {
            monsterGuidLabel.text += charactors[i];
            yield return new WaitForSeconds(0.1f * Time.timeScale);
            monsterIndex++;
        }
    }
    #region//提示对方是否召唤NPC或者守护兽
    private int callNpcGuidId = -1;

    public void ShowCallGuidObj()
    {
        GameChannel channel = GameDataManager.getCurrentChannel();
        // These channels never show the call suggestion.
        if (channel == GameChannel.Nubia || channel == GameChannel.USOK || channel == GameChannel.喜玩游戏
            || channel == GameChannel.华为 || channel == GameChannel.AppStore || channel == GameChannel.幸福游戏Roundnet)
        {
            return;
        }
        
        int guidState = 0;
        // With nothing called, the side is chosen at random (Range(0, 2) gives 0 or 1). With both
        // sides called nothing is shown; otherwise the side still free is suggested: 0 for the pet
        // side and 1 for the role side.
        if (leftRoleId < 0 && rightRoleId < 0)
        {
            guidState = UnityEngine.Random.Range(0, 2);
        }
        else {
            if (leftRoleId > 0 && rightRoleId > 0)
            {
                return;
            }
            else{
                guidState = rightRoleId > 0 ? 0 : 1;
            }
        }
        // Starting from roleId forces at least one draw. The draw repeats until the id differs
        // from both called ids and from the player's role. Roles are drawn from 100 upward and
        // pets from 31 upward, one id per entry in their managers.
        callNpcGuidId = roleId;
        while (callNpcGuidId == leftRoleId || callNpcGuidId == rightRoleId || callNpcGuidId == roleId)
        {
            if (guidState == 1)
            {
				callNpcGuidId = UnityEngine.Random.Range(100, 100 + RoleManager.instance.GetRoleCount());
			}
            else
            {
                callNpcGuidId = UnityEngine.Random.Range(31, 31 + PetManager.SharedPetManager().GetPetCount());
            }
        }
        if (guidState == 1)
        {
            useCallBtnObj.SetActive(true);
            callAtmAvatar.spriteName = ItemManager.instance.GetItem(callNpcGuidId).spriteName;
            callAtmAvatar.MakePixelPerfect();
        }
        else
        {
            // The pet suggestion is skipped for operator builds and when the suggested pet is
            // already the current pet.
            if(JoymengManager.instance.joymengSDK.isOperators()){
               return;
            }
            if (callNpcGuidId == GameDataManager.getCurrentPetId())
            {
                return;
            }
            useLeftCallBtnObj.SetActive(true);
            UI_TransformExtension.DeleteAllChild(callLeftPetPos);
            // Pets 31 and 34 are shown as a sprite avatar. Other pets get a Spine model under
            // callLeftPetPos, which is cleared first.
            if (callNpcGuidId == 31 || callNpcGuidId == 34)
            {
                callLeftAtmAvatar.gameObject.SetActive(true);
                callLeftAtmAvatar.spriteName = ItemManager.instance.GetItem(callNpcGuidId).spriteName;
                UI_TransformExtension.SetMaxScale(callLeftAtmAvatar,120);
            }
            else
            {
                callLeftAtmAvatar.gameObject.SetActive(false);
                GameObject petSpine = PetModelManager.SharedPetModelManager().getPetSpine(callNpcGuidId);
                petSpine.transform.parent = callLeftPetPos;
                petSpine.transform.localPosition = Vector3.zero;
                petSpine.transform.localRotation = Quaternion.identity;
                petSpine.transform.localScale = Vector3.one;
            }
        }
        // The suggestion hides itself after 5 seconds. CallNPCAutom and CallNpc also hide it.
        Invoke("HideShowCallGuidObj", 5);
    }

    private void HideShowCallGuidObj()
    {
        useCallBtnObj.SetActive(false);
        useLeftCallBtnObj.SetActive(false);
    }

    public void CallNpcOnGuid()
    {
        // The suggested NPC is called only when the game could be paused. It uses the id picked by
        // the latest ShowCallGuidObj.
        if (ltuiInterface.PauseGame())
        {
            CallNpc(callNpcGuidId, 1);
        }
    }

    public void CallNpcOnGuidLeft()
    {
        if (ltuiInterface.PauseGame())
        {
            CallNpc(callNpcGuidId, 0);
        }
    }
    #endregion

    #region 怪兽大乱斗使用在战场子弹数
    private int tmpUseCoinNumInDaLuanDou = 0;
    #endregion

    #endregion


    public void AddCoinUseInDaLuanDou( int cost )
    {
        // Coin spent on bullets adds up here until OnPause logs the total and resets it.
        tmpUseCoinNumInDaLuanDou += cost;
    }


    public void ResetCoinUseInDaLuanDou()
    {
        tmpUseCoinNumInDaLuanDou = 0;
    }

    public int GetCoinUseInDaLuanDou()
    {
        return tmpUseCoinNumInDaLuanDou;
    }

    public bool GameIsOver()
    {
        // Any life at or below zero counts as game over.
        return curLife <=0;
    }

    /// <summary>
    /// 新手引导中隐藏技能按钮
    /// </summary>
	public void HideAllSkillBtn(){
		hidePetSkill ();
		PropSkillBtn.SetActive (false);
		WeaponSkllBtn.SetActive (false);
	}
	
	private void OnApplicationPause(bool _isPause)
    {
        // Runs when the application comes back to the foreground, so play returns paused instead
        // of jumping straight back into action.
        if (!_isPause)
        {
            OnPause();
        }
    }
}
