/*
 * Shows a player's detail summary: equipment slot use, skill with tooltip, growth points, price,
 * level with an experience slider, remaining contract count and a limit-break tooltip. Apply
 * stores the player and ownership, refreshes every field through Adjust, then enables the six
 * action buttons. The On* handlers play a menu sound and then open the matching screen or raise a
 * callback. label_value slots are fixed: 0 equipment, 1 skill, 2 growth, 3 price, 4 level, 5
 * contract count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class PlayerDetailStateUI : MonoBehaviour {
	enum Type
	{
		Equip,
		Skill,
		Grow,
		Price,
		Level,
		Contract,
		Max,
	}
	/// <summary>
	/// Bit flags derived from Type: Equip = 1, Skill = 2, Grow = 4, Price = 8, Level = 16, Contract
	/// = 32, and Max = (1 &lt;&lt; 6) - 1 = 63 with all six bits set.
	/// </summary>
	public enum btnType
	{
		Equip = 1 << (int)Type.Equip,
		Skill = 1 << (int)Type.Skill,
		Grow = 1 << (int)Type.Grow,
		Price = 1 << (int)Type.Price,
		Level = 1 << (int)Type.Level,
		Contract = 1 << (int)Type.Contract,

		Max = (1 << (int)Type.Max)-1,
	}

	public enum uiPosition
	{
		teamManage = 0 ,
		detailPopup = 1 ,
		uiNone
		
	}

	//==========================================================
	// 인스펙터 멤버 변수
	//==========================================================
	[SerializeField]
	private UILabel[]	label;
	[SerializeField]
	private UISlider	slider_level;
	[SerializeField]
	private UILabel[]	label_value;
	[SerializeField]
	private GameObject ButtonGroup;
	[SerializeField]
	private ToolTip		tooltip;
	[SerializeField]
	private UIButton[]	Btn;
	[SerializeField]
	private ToolTip		limit_tooltip;

	[SerializeField]
	private uiPosition ui = uiPosition.uiNone;
	//==========================================================
	private PlayerBase	player;
	/// <summary>
	/// Starts with all flags set and is passed unchanged to PlayerDetailBoxUI.Open by OnGrow and
	/// OnLevel.
	/// </summary>
	private int btntype = (int)btnType.Max;
	//==========================================================
	public	bool	isMyPlayer	{
		get;
		private set;
	}
	//==========================================================
	//------------------ 
	//--- 콜벡
	public Action	onOtherPlayerSkillList;
	/// <summary>
	/// OnContract invokes this with the player's uniqueID; nothing happens when it is unset.
	/// </summary>
	public dgOnUIEventArg1	onRecharterEvent;
	//==========================================================
	// MonoBehaviour Method
	//==========================================================
	void Start()
	{

		// Fills static captions for label slots 0, 1, 2, 3 and 5.
		UIUtil.SetLabel(this.label[0], 900204);
		UIUtil.SetLabel(this.label[1], 900207);
		UIUtil.SetLabel(this.label[2], 900208);
		UIUtil.SetLabel(this.label[3], 900205);
		UIUtil.SetLabel(this.label[5], 900206);		
	}
	//==========================================================
	// Public Method
	//==========================================================
	public	void Adjust()
	{
		// Every setter reads player, so Apply must have stored a non-null player before this runs.
		SetSkill();
		SetRecharter();
		SetGrowthPoint();
		SetLevel();
		SetEquip();
		SetPrice();
		SetLimitBreak();
	}
	//---------------------------------------------------
	public	void	Apply(PlayerBase _player, bool bMyPlayer, DetailBox.DetailButton _detailButton)
	{
		player		= _player;
		isMyPlayer	= bMyPlayer;
		Adjust();

		SetButtonEnable( bMyPlayer , _detailButton);
	}

	/// <param name="_player">해당 버튼을 보여줄 플레이어</param>
	/// <param name="bMyPlayer">내 플레이어인지</param>
	/// <param name="bEnableForce">일반적으로 true</param>
	public	void	Apply(PlayerBase _player, bool bMyPlayer, bool bEnableForce = true)
	{
		player		= _player;
		isMyPlayer	= bMyPlayer;
		Adjust();

		SetButtonEnable( bMyPlayer ,bEnableForce);
	}

	//==========================================================
	void	SetButtonEnable(bool bMyPlayer, bool bForce = true )
	{
		// Buttons are indexed in Type order and need at least six entries; each is enabled only
		// for the user's own player with bForce set, and the fourth is also disabled in the
		// recruit scene.
		if( null != this.Btn && 0 < this.Btn.Length)
		{
			int		index	= 0;

			Btn[index++].isEnabled	= bMyPlayer &&			 bForce;
			Btn[index++].isEnabled	= bMyPlayer &&			 bForce;
			Btn[index++].isEnabled	= bMyPlayer &&			 bForce;
			Btn[index++].isEnabled	= bMyPlayer &&			 bForce && AppScene.sceneType != SceneType.PlayerRecruitScene;
			Btn[index++].isEnabled	= bMyPlayer &&			 bForce;
			Btn[index++].isEnabled	= bMyPlayer &&			 bForce;
		}
	}

	void	SetButtonEnable(bool bMyPlayer, DetailBox.DetailButton _detailButton)
	{
		if( null != this.Btn && 0 < this.Btn.Length)
		{
			int		index	= 0;

			Btn[index++].isEnabled	= bMyPlayer && _detailButton.isEnable;
			// The second button is enabled for any player; for another player OnSkill routes to
			// onOtherPlayerSkillList.
			Btn[index++].isEnabled	= true;
			Btn[index++].isEnabled	= bMyPlayer && _detailButton.isEnable;
			Btn[index++].isEnabled	= bMyPlayer && _detailButton.isEnable && AppScene.sceneType != SceneType.PlayerRecruitScene;
			Btn[index++].isEnabled	= bMyPlayer && _detailButton.isEnable;
			Btn[index++].isEnabled	= bMyPlayer && _detailButton.isEnable;
		}
	}

	//==========================================================
	void	SetSkill()
	{
		SkillData	data		= null;
		// Resets to "-" with the tooltip hidden; a missing skill row leaves this state.
		UIUtil.SetLabel( this.label_value[1], "-" );
		if( null != tooltip ) tooltip.gameObject.SetActive( false );
		
		if( 0 < player.skillUID)
		{
			data = SkillListTBL.GetData( player.skillUID );
			if( null != data)
			{
				UIUtil.SetLabel( this.label_value[1], Manage.Utility.GetString( data.nameID ));

				if( null != tooltip )
				{
					tooltip.SetString( Manage.Utility.GetString(data.skillExplainID));
					tooltip.gameObject.SetActive( true );
				}
			}
		}
		else if( null != tooltip )
		{
			tooltip.gameObject.SetActive( false );
		}
	}

	void	SetLimitBreak()
	{
		LimitBreakPropertyData	data = null;
		// The tooltip uses the cumulative level and condition totals up to the current break step;
		// a positive condition total picks one format, otherwise the other.
		if( 0 < player.breakValue )
		{
			List<LimitBreakPropertyData>	calData	= new List<LimitBreakPropertyData>(); 

			calData =	LimitBreakPropertyTBL.CalData(player.cardKind);
			data = LimitBreakPropertyTBL.GetData( player.cardKind, player.breakValue );
			if(  null != data  && null != limit_tooltip && null != calData)
			{
				int	strType	= 0;
				if(SetCondition(calData,data) > 0)
					strType = 973035;
				else
					strType = 973034;
				limit_tooltip.SetString( Manage.Utility.GetStringFormat(strType,SetLevel(calData,data),SetCondition(calData,data)	));
				limit_tooltip.gameObject.SetActive( true );

			}
		}
		else if( null != limit_tooltip )
		{
			limit_tooltip.gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// Sums the Level property over calData in order and returns the running total at the entry
	/// whose breakBase matches data. For values 2, 3, 5 with the match at the second entry, the
	/// result is 5. Entries without the property are skipped and not checked for a match; no match
	/// returns 0.
	/// </summary>
	int SetLevel(List<LimitBreakPropertyData> calData , LimitBreakPropertyData data)
	{
		int	returnValue	= 0;
		for(int i=0; i<calData.Count;i++)
		{
			LimitBreakProperty	limitData	= calData[i].GetData(LimitBreakProperty.PropertyKind.Level);
			if(null != limitData)
			{
				returnValue += limitData.propertymValue;
				if(calData[i].breakBase == data.breakBase)
					return returnValue;
			}
		}
		return 0;
	}

	/// <summary>
	/// Same running sum as SetLevel, but over the Condition property.
	/// </summary>
	int SetCondition(List<LimitBreakPropertyData> calData , LimitBreakPropertyData data)
	{
		int	returnValue	= 0;
		for(int i=0; i<calData.Count;i++)
		{
			LimitBreakProperty	limitData	= calData[i].GetData(LimitBreakProperty.PropertyKind.Condition);
			if(null != limitData)
			{
				returnValue += limitData.propertymValue;
				if(calData[i].breakBase == data.breakBase)
					return returnValue;
			}                                                        
		}
		return 0;
	}

	void	SetRecharter()
	{
		if(player.isRentalCard == false)
		{
			// Shown as remaining/30. Counts above 5 use color 22 in the team management position
			// and color 1 elsewhere; 5 or less uses color 15.
			UIUtil.SetLabel( this.label_value[5], player.remainRecharter + "/" + 30 );
			UIUtil.SetColor(label_value[5], player.remainRecharter>5?ContentsColorTBL.GetColor(uiPosition.teamManage == ui?22:1):ContentsColorTBL.GetColor(15));
		}else
		{
			UIUtil.SetLabel( this.label_value[5], player.remainRecharter + "/" + 30 );
			UIUtil.SetColor(label_value[5], player.remainRecharter>5?ContentsColorTBL.GetColor(uiPosition.teamManage == ui?22:1):ContentsColorTBL.GetColor(15));
		}
	}

	void	SetGrowthPoint()
	{
		UIUtil.SetLabel( this.label_value[2], player.trainingPoint + "P" );
	}

	void	SetLevel()
	{
		// The slider value comes from the experience rate for the card kind, training experience,
		// level and break value.
		this.slider_level.value	= Manage.Utility.GetExpRateAtPlayerLevel(player.cardKind, player.trainingEXP, player.playerLevel , player.breakValue  );
		UIUtil.SetLabel( this.label_value[4], string.Format(Manage.Utility.GetString( 900209 ), player.playerLevel ));
	}

	void	SetEquip()
	{
		// Shows equipped/total slots, so 2 equipped of 4 reads "2/4".
		UIUtil.SetLabel( this.label_value[0], string.Format("{0}/{1}", GetUsedSlotCount(player.equipment), player.equipment.count));
	}

	public	void	SetPrice()
	{
		UIUtil.SetLabel( this.label_value[3], Manage.Utility.GetMoneyText(player.price, false) );
	}

	/// <summary>
	/// A null equipment set or null list counts as 0.
	/// </summary>
	int	GetUsedSlotCount(PlayerBase.sEquipment pEquips)
	{
		int		iCountSlot	= 0;

		if(null != pEquips && null != pEquips.equips)
		{
			foreach(var item in pEquips.equips)
			{
				if(item.isEquip == true) iCountSlot++;
			}
		}

		return	iCountSlot;
	}
	//==========================================================
	// 
	//==========================================================
	public	void	OnEquip()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0,0);

		TeamManage.App.Utility.ChangeToEquipment(player.uniqueID, true);
	}

	public	void	OnSkill()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0,0);

		// Own players go to the skill change screen; others use the callback, if one is set.
		if(isMyPlayer)
		{
			Manage.App.PlayerSkill.OnPlayerSkillChange(player.uniqueID);
		}
		else
		{
			if( null != onOtherPlayerSkillList)
				onOtherPlayerSkillList();
		}

	}

	public	void	OnGrow()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0,0);
		PlayerDetailBoxUI.Open(player,null, PlayerDetailBoxUI.Type.Ability, btntype);
	}

	public	void	OnPrice()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0,0);
		Auction.App.Utility.OnAuctonMove(player.playerID);
	}

	public	void	OnLevel()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0,0);
		PlayerDetailBoxUI.Open(player,null, PlayerDetailBoxUI.Type.Exp, btntype);
	}

	public	void	OnContract()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0,0);

		if(null != onRecharterEvent)
			onRecharterEvent(player.uniqueID);
	}
}
