/*
 * Coordinates the equipment combine screen. It owns the shared selection state in setInfo and
 * links the main panel and the equipment list through callbacks set in Init. Selecting, resetting,
 * filtering and sorting change setInfo and then redraw both panels. The combine button checks the
 * gold cost, asks for confirmation and passes the selected unique IDs to onClickCombine. After the
 * result animation, EndCombinePlay clears the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Equip;
using TeamManage;

public class EquipCombineUI : UIBase
{
	// 데이터
	public EquipManager							equipMgr					{ get { return Singleton<EquipManager>.Inst;     } }

	// 합성 연출
	public System.Action						onEndCombinePlay;
	public System.Action						onClickReset;
	/// <summary>
	/// This receives the unique IDs of the selected items once the player confirms a combine.
	/// </summary>
	public System.Action<List<int>>				onClickCombine;

	// ui
	public EquipCombineMainUI					uiCombineMain;
	public EquipmentConbineListUI				uiCombineEquipList;

	[SerializeField]
	private UIButtonEx							buttonEx_OnShopMove;
	[SerializeField]
	private UIButtonEx							buttonEx_OnCombine;

	public EquipUpgrade.SetInfo					setInfo;

	public override void Init()
	{
		// An existing setInfo is kept across repeated Init calls, so its selection and filter
		// settings survive.
		if (setInfo == null)
		{
			setInfo = new EquipUpgrade.SetInfo(true);
		}

		if (null != uiCombineMain)
		{
			uiCombineMain.Init();
			uiCombineMain.onEndCombinePlay = EndCombinePlay;
		}

		if (null != uiCombineEquipList)
		{
			uiCombineEquipList.Init();
			uiCombineEquipList.onSelectEquip = OnSelectEquip;
			uiCombineEquipList.onClickFilterBox = OnOpenEquipFilterBox;
			uiCombineEquipList.onClickSortBox = OnOpenEquipSortBox;
			uiCombineEquipList.onFilterType = OnClickEquipFilter;
			uiCombineEquipList.onSortType = OnClickEquipSort;
		}

		SetStaticUI();
	}

	// 정리.
	public override void Clear()
	{
		base.Clear();
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel( transform, "Label_ClickConbine", 929136 );
		UIUtil.SetLabel( transform, "Label_ClickReset", 929137 );
		UIUtil.SetButton( buttonEx_OnShopMove, true, 925257 );
	}

	public void Refresh()
	{
		setInfo.selItemDatas.Clear();
		Apply();
	}

	private void OnOpenEquipFilterBox()
	{
		uiCombineEquipList.OpenFilterBox( setInfo );
	}

	private void OnOpenEquipSortBox()
	{
		uiCombineEquipList.OpenSortBox( setInfo );
	}

	private void OnClickEquipFilter( TeamManage.Equip.EquipFilterType type )
	{
		// Filter and sort rebuild the list only when the type actually changes.
		if( setInfo.equipFilterType != type )
		{
			setInfo.SetEquipFilterType( type );
			uiCombineEquipList.RefreshFilter( setInfo );
		}
	}
	
	private void OnClickEquipSort( TeamManage.Equip.EquipSortType type )
	{
		if( setInfo.equipSortType != type )
		{
			setInfo.SetEquipSortType( type );
			uiCombineEquipList.RefreshFilter( setInfo );
		}
	}

	// 합성 연출 시작.
	public void OnCombinePlay(EquipBase equipData)
	{
		uiCombineMain.OnCombinePlay( equipData );
	}

	public void EndCombinePlay()
	{
		setInfo.selItemDatas.Clear();
		Apply();
	}

	public void SetSelected( EquipUpgrade.SetInfo setInfo )
	{
		uiCombineMain.Apply( setInfo );
		uiCombineEquipList.SetSelected( setInfo );
		// The combine button's enabled state follows setInfo.isEnableCombine after every selection
		// change.
		UIUtil.SetButton( buttonEx_OnCombine, setInfo.isEnableCombine );
	}

	public void Apply()
	{
		uiCombineMain.Apply( setInfo );
		// The list is built from equipMgr.GetNoneEquips together with the current selection.
		uiCombineEquipList.Apply( setInfo, equipMgr.GetNoneEquips() );
		
		UIUtil.SetActive( buttonEx_OnShopMove, true );
		UIUtil.SetButton( buttonEx_OnCombine, setInfo.isEnableCombine );
	}

	private void OnSelectEquip( EquipBase _eqBase )
	{
		// A null pick is ignored and leaves the selection unchanged.
		if( _eqBase != null )
		{
			setInfo.SetSelectEquip( _eqBase );
			SetSelected( setInfo );
		}
	}

	public void OnClickReset()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect, true, 0.0f, 0.0f );

		setInfo.ResetSelectEquip();
		SetSelected( setInfo );
	}

	public void OnClickBuy()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true, 0.0f, 0.0f );

		ShopPopUp.Open( 3, 1 );
	}

	public void OnCombine()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true, 0.0f, 0.0f );

		if (setInfo.isCombineSet)
		{
			// This is the same sum as in EquipCombineMainUI.SetExpectRank, so the shown rank range
			// and the cost come from one mix value.
			int mixValue = 0;

			for( int i = 0; i < setInfo.selItemDatas.Count; i++ )
			{
				var equipData = EquipListTBL.GetData( setInfo.selItemDatas[ i ].itemEffValue );
				if( equipData != null )
				{
					mixValue += ItemCostsTBL.GetItemMixValue( equipData.grade );
				}
			}

			int itemID        = 0;
			int needGoldValue = 0;
			ItemMixTBL.GetMixCost( mixValue, out needGoldValue, out itemID );

			// If the cost exceeds the player's point money, a prompt that leads to the gold shop
			// replaces the confirmation.
			if( needGoldValue > Singleton< UserBase >.Inst.GetMoney( E_GAME_MONEY.eGM_POINT ) )
			{
				MessageBoxUI.Open( MsgType.OkCancel, Manage.App.CallBackMsg.OnChangeGoldShopScene, NotiType.Question, 0, 900306 );
				return;		
			}

			// The result item ID and the gold cost are passed as message parameters, and the
			// answer comes back in OnMsgCombine.
			MessageBoxUI.Open(
				MsgType.OkCancel,
				OnMsgCombine,
				NotiType.Question,
				929022,
				929033,
				0,
				0,
				(long)itemID,
				(long)needGoldValue );
		}
	}

	private void OnMsgCombine(MsgID id)
	{
		if( id == MsgID.Ok )
		{
			List<int> sendEquipUID = new List<int>();
			// Only the first selItemCount entries are sent, in selection order.
			for (int idx = 0; idx < setInfo.selItemCount; ++idx)
			{
				sendEquipUID.Add(setInfo.selItemDatas[idx].uniqueID);
			}

			if (onClickCombine != null)
			{
				onClickCombine(sendEquipUID);
			}
		}
	}
}
