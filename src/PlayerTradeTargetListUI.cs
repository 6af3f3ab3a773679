/*
 * Wraps a PlayerTradeListUI of chosen trade targets with auto-select buttons for three, six and
 * nine players, plus a button that clears the choice. Each change to the list through Apply, Add
 * or Remove rechecks the clear button against the list count. The owner decides which auto-select
 * buttons are enabled or visible, using the int and bool overloads. The button handlers play a
 * sound and forward to the owner's callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerTradeTargetListUI : UIBase
{
	#region metaData
	[SerializeField]	private PlayerTradeListUI				lstUI;
	
	[SerializeField]	private UIButton						btnAutoSelect_Three;
	[SerializeField]	private UIButton						btnAutoSelect_Six;
	[SerializeField]	private UIButton						btnAutoSelect_Nine;
	[SerializeField]	private UIButton						btnClearSelectList;
	
	[SerializeField]	private UILabel							label_AutoSelect_Three;
	[SerializeField]	private UILabel							label_AutoSelect_Six;
	[SerializeField]	private UILabel							label_AutoSelect_Nine;

	public				PlayerCardUI.dgOnClickCard				dgOnClickCard;
	public				dgOnUIEventArg1							dgOnDetail;

	public				OnAutoSelect							onAutoSelect_Three;
	public				OnAutoSelect							onAutoSelect_Six;
	public				OnAutoSelect							onAutoSelect_Nine;

	public				OnClearSelelctList						onClearSelelctList;
	#endregion


	#region baseMethod
	public	delegate		void	OnAutoSelect();
	public	delegate		void	OnClearSelelctList();

	public	void				Init()
	{
		// dgOnDetail is read at this moment, so the owner must assign it before calling Init.
		// Assigning it later does not reach lstUI.
		lstUI.onDetail													= this.dgOnDetail;
		lstUI.Init(gameObject);
		lstUI.cardScale		= new Vector3(0.92f, 0.96f, 1.0f);
	}
	public	void				Clear()
	{
		lstUI.Clear();
		ActiveClearBtn(false);
		SetActive_AutoSelectGroup(true);
	}
	#endregion

	#region implementMethod
	public	bool				Shuts()
	{
		SetActive(false);
		// Always hides the panel and returns false.
		return false;
	}
	public	void				Setup()
	{
		Init_StaticText();
		
		SetActive_AutoSelectGroup(true);
		ActiveClearBtn(false);
	}
	private	void				Init_StaticText()
	{
		UIUtil.SetLabel(label_AutoSelect_Three, 925701);
		UIUtil.SetLabel(label_AutoSelect_Six, 925702);
		UIUtil.SetLabel(label_AutoSelect_Nine, 925703);
	}
	
	public	void				Apply(List<PlayerBase> pbLst)
	{
		lstUI.Apply(pbLst, null, this.dgOnClickCard);
		// The clear button is shown only while the list holds at least one card.
		ActiveClearBtn(0 < lstUI.count ? true : false);
	}
	
	public	void				Add(PlayerBase pb)
	{
		lstUI.Add(pb, dgOnClickCard);
		ActiveClearBtn(0 < lstUI.count ? true : false);
	}
	public	void				Remove(int uid)
	{
		lstUI.Remove(uid);
		ActiveClearBtn(0 < lstUI.count ? true : false);
	}
	
	public	void				ActiveClearBtn(bool active)
	{
		UIUtil.SetActive(btnClearSelectList, active);
	}
	public	void				SetEnable_AutoSelectGroup(int invenCount)
	{
		if(null != btnAutoSelect_Three)
		{
			// The thresholds are 0, 3 and 6. With invenCount 5, Three and Six are enabled and Nine
			// is disabled. Enabled and disabled buttons also get different colors.
			bool enable									= 0 < invenCount ? true : false;
			UIUtil.SetButton(btnAutoSelect_Three, enable, 925701, (true == enable ? CustomColor.Color_07 : CustomColor.Color_02));			
		}
		
		if(null != btnAutoSelect_Six)
		{
			bool enable									= 3 < invenCount ? true : false;
			UIUtil.SetButton(btnAutoSelect_Six, enable, 925702, (true == enable ? CustomColor.Color_07 : CustomColor.Color_02));			
		}
		
		if(null != btnAutoSelect_Nine)
		{
			bool enable									= 6 < invenCount ? true : false;
			UIUtil.SetButton(btnAutoSelect_Nine, enable, 925703, (true == enable ? CustomColor.Color_07 : CustomColor.Color_02));			
		}
	}

	public	void				SetEnable_AutoSelectGroup(bool enable)
	{
		if(null != btnAutoSelect_Three)
		{
			UIUtil.SetButton(btnAutoSelect_Three, enable, 925701, (true == enable ? CustomColor.Color_07 : CustomColor.Color_02));			
		}
		
		if(null != btnAutoSelect_Six)
		{
			UIUtil.SetButton(btnAutoSelect_Six, enable, 925702, (true == enable ? CustomColor.Color_07 : CustomColor.Color_02));			
		}
		
		if(null != btnAutoSelect_Nine)
		{
			UIUtil.SetButton(btnAutoSelect_Nine, enable, 925703, (true == enable ? CustomColor.Color_07 : CustomColor.Color_02));			
		}
	}

	public	void				SetActive_AutoSelectGroup(int selectCount)
	{
		// Each button hides once selectCount passes its threshold: a selectCount of 4 hides Three
		// and Six and leaves Nine visible.
		UIUtil.SetActive(btnAutoSelect_Three.gameObject, 0 < selectCount ? false : true);
		UIUtil.SetActive(btnAutoSelect_Six.gameObject, 3 < selectCount ? false : true);
		UIUtil.SetActive(btnAutoSelect_Nine.gameObject, 6 < selectCount ? false : true);
	}

	public	void				SetActive_AutoSelectGroup(bool active)
	{
		if(null != btnAutoSelect_Three)
			UIUtil.SetActive(btnAutoSelect_Three.gameObject, active);
			
		if(null != btnAutoSelect_Six)
			UIUtil.SetActive(btnAutoSelect_Six.gameObject, active);
			
		if(null != btnAutoSelect_Nine)
		UIUtil.SetActive(btnAutoSelect_Nine.gameObject, active);
	}
	#endregion

	#region eventHanlder
	/// <summary>
	/// Each auto-select handler only notifies the owner; with no callback assigned, it just plays
	/// the sound.
	/// </summary>
	public	void				AutoSelect_Three()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if(null != onAutoSelect_Three)
			onAutoSelect_Three();		
	}
	public	void				AutoSelect_Six()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	
		if(null != onAutoSelect_Six)
			onAutoSelect_Six();		
	}
	public	void				AutoSelect_Nine()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if(null != onAutoSelect_Nine)
			onAutoSelect_Nine();
	}
	/// <summary>
	/// This handler restores the auto-select buttons and leaves lstUI untouched; onClearSelelctList
	/// is the only notification sent.
	/// </summary>
	public	void				ClearSelectList()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		SetActive_AutoSelectGroup(true);

		if(null != onClearSelelctList)
			onClearSelelctList();
	}
	#endregion
}
