/*
 * Shows one buff option in the occupation match buff list, with its name and its cash or point
 * price. It checks that the player can afford the buff before passing the toggle change to
 * onClickBuff.
 */
using UnityEngine;

public class ClubOccupyMatchBuffItemUI : UIBase
{
	[SerializeField] UISprite		sprite_Bg;
	[SerializeField] UISprite		sprite_Money;
	[SerializeField] UILabel		label_Name;
	[SerializeField] UILabel		label_Money;
	[SerializeField] UIToggleEx		toggle;

	ClubOccupyBuffData data = null;
    public System.Action<ClubOccupyBuffData, bool> onClickBuff;

	public void Apply(ClubOccupyBuffData _data)
	{
		// A null buff leaves the previous data and display as they are.
		if(_data == null)
			return;
		data = _data;
		SetToggle();
		SetBuff();
		SetMoney();
    }

    void SetToggle()
	{
		if(null != toggle)
        {
			// Each Apply starts the item unselected.
			toggle.Set(false, true);
		}
    }

	void SetBuff()
	{
        UIUtil.SetLabel( label_Name, Manage.Utility.GetStringFormat(data.nameID, data.buffEffValue), null );
	}

	void SetMoney()
	{
		// The currency flag chooses both the icon and the price field that is shown.
		if(data.isCashUse)
		{
			UIUtil.SetSprite(sprite_Money, "CASH_GOLD_002",true);
			UIUtil.SetLabel( label_Money, Manage.Utility.GetMoneyText(data.cashValue), null);
		}
		else
		{
            UIUtil.SetSprite(sprite_Money, "CASH_GOLD_001",true);
            UIUtil.SetLabel( label_Money, Manage.Utility.GetMoneyText(data.goldValue), null );
        }
    }

	public void OnClickBuff()
	{
        AppSound.PlayUISound( UIEffectSound.Cancel );

		if(null == toggle || data == null)
			return;
		// Affordability is checked only when selecting. Unselecting skips the check and always
		// reports false.
		if(toggle.value == true)
		{
			if(data.isCashUse)
			{
				var curCash = (long)Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH);
				//이미 선택된 아이템 Cost 추가. Buff Item 만 구입시 선택하지 않아도 됨.
				var useItemCost = Singleton<ClubManager>.Inst.occupyMgr.GetSelectBuffCost(E_GAME_MONEY.eGM_CASH);
				// For example, with cash 100, buffs already selected costing 60 and this buff
				// costing 50, the total is 110. That is more than 100, so the toggle is reset and
				// the listener is not told.
				var totalCost = useItemCost + data.cashValue;
				if(curCash < totalCost)
				{
					MessageUI.Active(970660/*현재 캐시가 부족합니다.*/);
					toggle.Set(false, true);
					return;
				}
			}
			else
			{
				var curPoint = (long)Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
				//이미 선택된 아이템 Cost 추가. Buff Item 만 구입시 선택하지 않아도 됨.
				var useItemCost = Singleton<ClubManager>.Inst.occupyMgr.GetSelectBuffCost(E_GAME_MONEY.eGM_POINT);
				var totalCost = useItemCost + data.goldValue;
				if(curPoint < totalCost)
				{
					MessageUI.Active(970659/*현재 마일이 부족합니다.*/);
					toggle.Set(false, true);
					return;
				}
			}
		}

		if(null != onClickBuff)
			onClickBuff(data, toggle.value);
    }
}
