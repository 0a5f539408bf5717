/*
 * Drives the weapon gift panel. Show opens it through UIManager and then sets it up: it moves the
 * card transforms back to their start point, prices the button and chooses between the normal and
 * month-gift layouts. PlayCardsAni, called from WeaponAniEventMgr, replays the card tweens. Buying
 * through PayTools grants every unowned role weapon and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeaponGiftPanel : MonoBehaviour {
    
	private const string Name = "UIWeaponGiftPanel";

    public static UIWeaponGiftPanel instance;

    public PriceItem GiftPrice;
    public UILabel BtnName;
    public GameObject CardPrefab;
    public Transform FromPos;
    public Transform[] EndPos;
	[DortanorInspectorLabel("正常状态下该显示的对象")]
	public List<GameObject> m_NormalShowList = new List<GameObject>();
	[DortanorInspectorLabel("包月套餐下该显示的对象")]
	public List<GameObject> m_MonthGiftShowList = new List<GameObject>();
	public UILabel textMonthGiftDesc;
	public string	m_MonthGiftDesc	= "购买{0}即可获赠全部人物，\n费用{1}元每月，每天可领取大量道具奖励";
	public UILabel textInfoButton;
	private bool Is_NeedShowMonthGiftUI = false;			// 是否需要显示月卡介绍面板

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// initPage runs on the static instance, which Awake assigns, so the panel must have been
	/// awakened by the time ShowPanel returns.
	/// </summary>
	public static void Show(int depth = 0)
	{
		UIManager.instance.ShowPanel(Name, depth);
		instance.initPage();
	}

	public static void Hide()
	{
		UIManager.instance.HidePanel(Name, true);
	}

	private void initPage()
	{
		MusicManager.instance.PlayWeaponGif();
		GiftPrice.Refresh(ShopTypeId.E_WeaponGift);

		for (int i = 0; i < EndPos.Length; i++)
		{
            // Cards start at a tenth of their scale at FromPos, so the tweens in PlayCardsAni move
            // them out to their end poses.
            EndPos[i].localScale = Vector3.one * 0.1f;
            EndPos[i].localPosition = FromPos.localPosition;
		}

		PayPrice price = PayTools.GetPrice(ShopTypeId.E_WeaponGift);
		// The button shows the price followed by 元购买 when the validate UI is on, or when the
		// charge gift UI and special control are both on; otherwise it shows 获得. CheckIsMonthGift
		// may overwrite this text below.
		BtnName.text = (EndlessManager.instance.IsShowValidateUI() || (PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl()))? (price.payNum + "元购买"): "获得";

		chargeConfig _WeaponGiftcconfig = PaymentManager.instance.getChargeConfig(ChargeType.E_WeaponUp, ShopItemID.S1510, 1);
		if (_WeaponGiftcconfig != null)
		{
			int _WeaponGift_chargeId	= _WeaponGiftcconfig.chargeId;

			// 是否需要显示月卡介绍面板
			Is_NeedShowMonthGiftUI	= MonthGiftMgr.instance.IsNeedShowMonthGiftUI(_WeaponGift_chargeId);
		}

		// 根据购买按钮状态刷新显示和花钱标示
		CheckIsMonthGift();
    }

    public void PlayCardsAni()
    { 
        for (int i = 0; i < EndPos.Length; i++)
        {
            TweenPosition tp = EndPos[i].GetComponent<TweenPosition>();
            tp.ResetToBeginning();
            tp.PlayForward();
            TweenScale ts = EndPos[i].GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.PlayForward();
            // The seventh card also has a child rotation tween. Once its scale tween ends, that
            // rotation is set to end at zero and play only once.
            if (i == 6)
            {
                TweenRotation trCurve = EndPos[i].GetComponentInChildren<TweenRotation>();
                trCurve.ResetToBeginning();
                trCurve.PlayForward();

                EventDelegate.Add(ts.onFinished, () =>
                {
                    trCurve.to = Vector3.zero;
                    trCurve.style = UITweener.Style.Once;
                });
            }
        }
    }

    public void OnBuyWeaponGift()
    {
        PayTools.BuyItem(ShopItemID.S1510, ShopTypeId.E_WeaponGift, 1, PayPos.E_WeaponGift, (bool success) =>
        {
            if (success)
            {
                // Uses the same weapon id range as the GiftCard4 grant in DataController: ids 300
                // up to 300 + RoleWeaponCount - 1, granted only when not owned.
                for (int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; i++)
                {
                    if (ItemManager.instance.GetItem(i).Count == 0)
                    {
                        ItemManager.instance.AddItem(i, 1);
                    }
                }
                OnClose();
            }
        });
    }

    public void OnClose()
	{
		Hide();
	}

	/// <summary>
	/// When the month gift is needed, this shows the month-gift objects and hides the normal ones.
	/// It fills the description from cur_GiftDesc at the MonthGiftPriceUse index and replaces the
	/// button text. Otherwise only the month-gift objects are hidden.
	/// </summary>
	private void CheckIsMonthGift()
	{
		int _size = 0;
		int i		 = 0;

		if (Is_NeedShowMonthGiftUI)
		{
			if(MonthGiftMgr.instance != null)
			{
				MonthGiftDescribe _desc = MonthGiftMgr.instance.cur_GiftDesc;

				textMonthGiftDesc.text = string.Format(m_MonthGiftDesc, _desc.m_MonthGiftName[MonthGiftManager.MonthGiftPriceUse], _desc.m_MonthGiftPrice[MonthGiftManager.MonthGiftPriceUse]);
				textInfoButton.text = _desc.m_MonthGiftInfoButton[MonthGiftManager.MonthGiftPriceUse];

				
			}

			_size = m_MonthGiftShowList.Count;
			for(i = 0; i < _size; i++)
			{
				m_MonthGiftShowList[i].SetActive(true);
			}
			
			_size = m_NormalShowList.Count;
			for(i = 0; i < _size; i++)
			{
				m_NormalShowList[i].SetActive(false);
			}
			
			
			if(DataController.instance.UseValidateUI())
			{
				BtnName.text = "立即购买";
			}
			else
			{
				BtnName.text = "立即订购";
			}

		}
		else
		{
			_size = m_MonthGiftShowList.Count;
			for(i = 0; i < _size; i++)
			{
				m_MonthGiftShowList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// 月卡的四个特权按钮
	/// </summary>
	public void OnClickInfoButton()
	{
		if(MonthGiftMgr.instance != null)
		{
			MonthGiftMgr.instance.OnClickInfoButton();
		}
	}
}
