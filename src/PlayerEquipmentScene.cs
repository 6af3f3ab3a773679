/*
 * Runs a three-step equipment flow: pick a player, pick one of that player's equipment slots as
 * the target, then pick a material from the equipment manager's GetNoneEquips list to equip,
 * delete or spend. A TStateManager keyed by PlayerEquipManage.StepType switches between the three
 * step UIs held by PlayerEquipmentSceneUI, and the step callbacks share one SetInfo holding the
 * selected player, filters, sort order and the destination and source equipment. Init wires the
 * callbacks once, Enter chooses the first step and OnBack steps back one level. Confirmation
 * dialogs keep ids in tmp fields until the Ok answer sends the server request, and the handlers
 * then record a step in SetInfo for Refresh to re-enter.
 */
using System.Collections.Generic;
using UnityEngine;



public class PlayerEquipmentScene : TeamManageSubScene, EquipManageScene.IRefresh
{
	/// <summary>
	/// Created once in Init; each StepType state is bound to the step UI that shows it.
	/// </summary>
	public TStateManager<PlayerEquipManage.StepType>	stateMgr { get; private set; }
	public PlayerEquipmentSceneUI	uiPlayerEquipment			{ get; private set; }
	/// <summary>
	/// These three properties forward to the scene UI and return null while uiPlayerEquipment is
	/// unset, that is before Init or Enter and after Exit.
	/// </summary>
	public EquipmentPlayerSelectStepUI	uiPlayerSelect
	{
		get
		{
			if (null != uiPlayerEquipment)
				return uiPlayerEquipment.uiPlayerSelect;

			return null;
		}
	}
	public EquipmentTargetSelectStepUI	uiSelectEquipTarget
	{
		get
		{
			if (null != uiPlayerEquipment)
				return uiPlayerEquipment.uiSelectEquipTarget;

			return null;
		}
	}
	public EquipmentMaterialSelectStepUI uiSelectEquipMaterial
	{
		get
		{
			if (null != uiPlayerEquipment)
				return uiPlayerEquipment.uiSelectEquipMaterial;

			return null;
		}
	}

	/// <summary>
	/// Created in the constructor and never replaced, so the selection and filters outlive Exit
	/// apart from what Exit resets.
	/// </summary>
	public PlayerEquipManage.SetInfo			setInfo { get; private set; }

	public ItemManager	itemMgr
	{
		get
		{
			return Singleton<ItemManager>.Inst;
		}
	}

	/// <summary>
	/// Keeps Init to a single run for the object's lifetime, so the callbacks are not assigned
	/// again on later Enters.
	/// </summary>
	private bool	isInitialize	= false;

	/// <summary>
	/// Holds the equipment id picked in OnUnEquip until the dialog answer reaches OnUnequip.
	/// </summary>
	private int[]	tmpItemIDs;
	/// <summary>
	/// Holds the id picked in OnDelete(int) until OnDelete(MsgID) sends it; cleared when the
	/// equipment is not found.
	/// </summary>
	private int[]	tmpDeleteEquipUniqueIDs;


	public	PlayerEquipmentScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.PlayerEquip, bRootScene, bBackScene)
	{
		setInfo = new PlayerEquipManage.SetInfo();
		// Starts with no player selected, so isSelPlayer is false until Enter or the player list
		// picks one.
		setInfo.ResetSelPlayer();
	}

	/// <summary>
	/// The scene UI is activated only to get the step UI references for wiring, then deactivated
	/// again at the end; Enter activates it again. Several steps share a handler, so expand,
	/// transcend and equip behave the same from every step.
	/// </summary>
	public void Init()
	{
		if (!isInitialize)
		{
			uiPlayerEquipment = sceneUI.ActivePlayerEquipmentSceneUI();

			if (null != uiPlayerEquipment)
			{
				if (null != uiPlayerSelect)
				{
					uiPlayerSelect.onEnterEvent			= ApplyPlayerSelectUI;
					uiPlayerSelect.onClickCard			= OnClickPlayer;
					uiPlayerSelect.onChangeStep			= ChangeStepState;

					uiPlayerSelect.uiPlayerList.onRosterFilter				= OnClickRosterFilter;

					uiPlayerSelect.uiPlayerList.onClickRosterFilterBox		= OnOpenRosterFilterBox;
					uiPlayerSelect.uiPlayerList.onClickFilterBox			= OnOpenPositionFilterBox;
					uiPlayerSelect.uiPlayerList.onClickSortBox				= OnOpenPlayerSortBox;

					uiPlayerSelect.uiPlayerList.onPosFilter				= OnClickPositionFilter;
					uiPlayerSelect.uiPlayerList.onPlayerSort				= OnClickPlayerSort;

					uiPlayerSelect.onEquipExpUp					= OnEquipExpUp;
					uiPlayerSelect.onEquipTranscend				= OnEquipTranscend;

					uiPlayerSelect.onClickEquipSlotFlip			= OnClickEquipSlotFlip;

				}

				if (null != uiSelectEquipTarget)
				{
					uiSelectEquipTarget.onEnterEvent			= ApplySelectEquipTargetUI;

					uiSelectEquipTarget.onEquipExpUp			= OnEquipExpUp;
					uiSelectEquipTarget.onEquipTranscend		= OnEquipTranscend;
					uiSelectEquipTarget.onEquipTuning			= OnEquipTuning;

					uiSelectEquipTarget.onOnEquip				= OnEquip;
					uiSelectEquipTarget.onUnEquip				= OnUnEquip;

					uiSelectEquipTarget.onSelectEquipTarget		= OnSelectEquipTarget;
					uiSelectEquipTarget.onResetDestEquip		= OnResetEquipTarget;
					uiSelectEquipTarget.onResetEquipMaterial	= OnResetEquipMaterial;
				}

				if (null != uiSelectEquipMaterial)
				{
					uiSelectEquipMaterial.onEnterEvent			= ApplySelectEquipMaterialUI;

					uiSelectEquipMaterial.onEquipExpUp			= OnEquipExpUp;
					uiSelectEquipMaterial.onEquipTranscend		= OnEquipTranscend;
					uiSelectEquipMaterial.onEquipTuning			= OnEquipTuning;

					uiSelectEquipMaterial.onOnEquip				= OnEquip;
					uiSelectEquipMaterial.onUnEquip				= OnUnEquip;

					uiSelectEquipMaterial.onSelectEquipMaterial		= OnSelectEquipMaterial;
					uiSelectEquipMaterial.onResetDestEquip			= OnResetEquipTarget;
					uiSelectEquipMaterial.onResetEquipMaterial		= OnResetEquipMaterial;
					uiSelectEquipMaterial.onDeleteEquipMaterial		= OnDeleteEquip;
				}
			}

			// The three states are registered with whatever step UIs were found above.
			if (null == stateMgr)
			{
				stateMgr = new TStateManager<PlayerEquipManage.StepType>(null);
				stateMgr.Initialize();

				stateMgr.Add(PlayerEquipManage.StepType.PlayerSelect, uiPlayerSelect);
				stateMgr.Add(PlayerEquipManage.StepType.EquipSelect, uiSelectEquipTarget);
				stateMgr.Add(PlayerEquipManage.StepType.SelectEquipMaterial, uiSelectEquipMaterial);

				// All step UIs start hidden, so only the step chosen through ChangeStepState
				// becomes visible.
				uiPlayerEquipment.SetActiveAll(false);
			}

			sceneUI.InactivePlayerEquipmentSceneUI();

			isInitialize = true;
		}
	}

	public override void	Enter()
	{
		base.Enter();

		// Order matters here: the bottom bar and app scene are switched first, Init needs the
		// scene UI to wire callbacks, and the UI is activated before a step is chosen because
		// ChangeStepState draws into it.
		MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(Type.EquipManage), null);

		AppScene.Change((int)sceneType);

		Init();

		uiPlayerEquipment = sceneUI.ActivePlayerEquipmentSceneUI();

		if (null != stateMgr)
		{
			// A player chosen on another screen is consumed once: the position filter follows the
			// player's main position, the roster filter follows rosterNo, and the selection is
			// cleared before the flow jumps straight to the slot step.
			if (TeamManage.App.Utility.isSelPlayer)
			{
				setInfo.SetPlayer(TeamManage.App.Utility.selPlayer);

				setInfo.SetPosFilterType(GetConvertPosFilterType(setInfo.selPlayer.mainPosition));
				setInfo.SetRosterFilterType((TeamManage.Equip.RosterType)TeamManage.App.Utility.rosterNo);
				TeamManage.App.Utility.ClearSelPlayer();

				ChangeStepState(PlayerEquipManage.StepType.EquipSelect);
			}
			else
			{
				ChangeStepState(PlayerEquipManage.StepType.PlayerSelect);
			}

		}
	}

	public override void	Exit()
	{
		// Only the player and destination selection are cleared; filters and sort stay in setInfo
		// for the next Enter.
		if (null != setInfo)
		{
			setInfo.ResetSelPlayer();
			setInfo.ResetChangeDestEquip();
		}

		if (null != uiPlayerEquipment)
		{
			// The reference is dropped before the UI is deactivated, so the step UI properties
			// return null after Exit.
			uiPlayerEquipment = null;

			sceneUI.InactivePlayerEquipmentSceneUI();
		}

		base.Exit();
	}

	/// <summary>
	/// Returns true when the back press was used to step back one level; on the player step, or
	/// with no state manager, it returns false and leaves the press to the caller.
	/// </summary>
	public override bool    OnBack()
	{
		if (null != stateMgr)
		{
			switch (stateMgr.currentState)
			{
			case PlayerEquipManage.StepType.PlayerSelect:
				return false;
			case PlayerEquipManage.StepType.EquipSelect:
				ChangeStepState(PlayerEquipManage.StepType.PlayerSelect);
				return true;
			case PlayerEquipManage.StepType.SelectEquipMaterial:
				ChangeStepState(PlayerEquipManage.StepType.EquipSelect);
				return true;
			}
		}

		return false;
	}

	#region Intrfaces
	public override	void	Adjust()
	{

	}

	/// <summary>
	/// When the material step is showing, the step stored in setInfo is re-entered instead. The
	/// equip and unequip Ok handlers store EquipSelect there, so a refresh after equipping lands on
	/// the slot step; the other handlers store the current step.
	/// </summary>
	public void Refresh()
	{
		switch (stateMgr.currentState)
		{
		case PlayerEquipManage.StepType.SelectEquipMaterial:
			{
				ChangeStepState(setInfo.stepType);
			}
			break;
		default:
			{
				ChangeStepState(stateMgr.currentState);
			}
			break;
		}
	}
	#endregion

	/// <summary>
	/// The slot and material steps need a selected player; without one, a message is shown and the
	/// current step stays. For example, EquipSelect with isSelPlayer false returns before the state
	/// changes.
	/// </summary>
	public void	ChangeStepState(PlayerEquipManage.StepType selStepType)
	{
		switch (selStepType)
		{
		case PlayerEquipManage.StepType.EquipSelect:
		case PlayerEquipManage.StepType.SelectEquipMaterial:
			{
				if (!setInfo.isSelPlayer)
				{
					MessageUI.Active(925730, 1.5f, true, false, null);
					return;
				}
			}
			break;
		}

		// setInfo.stepType and the state machine change together here, so Refresh can go back to
		// the same step; forced, so going back to the current step enters it again and redraws it.
		setInfo.SetStepType(selStepType);
		stateMgr.ChangeState(selStepType, true);
	}

	/// <summary>
	/// Entering the player step always resets the equipment filter to All. The roster list is
	/// sorted, and the current selection survives only if its uniqueID is in that list; otherwise
	/// the first sorted player is selected.
	/// </summary>
	public void	ApplyPlayerSelectUI()
	{
		setInfo.SetEquipFilterType(TeamManage.Equip.EquipFilterType.All);

		List<PlayerBase> pbs = GetPlayerBaseList(setInfo);
		if (null != pbs && 0 < pbs.Count)
		{
			GetSortList(setInfo, ref pbs);

			if (!setInfo.isSelPlayer)
			{
				// 선수 선택이 아닐때
				setInfo.SetPlayer(pbs[0]);
			}
			else
			{
				// 선수 선택이 유효한지 체크
				bool	bCheck = false;
				foreach (PlayerBase pb in pbs)
				{
					if (pb.uniqueID == setInfo.selPlayer.uniqueID)
					{
						// 현재 선수 리스트에 포함되어 있음
						bCheck = true;
						break;
					}
				}

				if (!bCheck)
				{
					setInfo.SetPlayer(pbs[0]);
				}
			}

			uiPlayerEquipment.uiPlayerSelect.Apply(setInfo, GetPlayerBaseList(setInfo));
		}
		else
		{
			// With an empty or null list the selection is left as it was and only a message is
			// shown.
			MessageUI.Active(925254, 1.5f, true, false, null);
		}

		// This call also runs when the list is empty, so the step UI is drawn in every case.
		uiPlayerEquipment.uiPlayerSelect.Apply(setInfo, GetPlayerBaseList(setInfo));
	}

	/// <summary>
	/// None lists players outside any roster; RosterA and RosterB pass the enum's integer value as
	/// the roster number. Any other type returns null, which ApplyPlayerSelectUI treats as an empty
	/// list.
	/// </summary>
	List<PlayerBase> GetPlayerBaseList(PlayerEquipManage.SetInfo setInfo)
	{
		switch (setInfo.rosterFilterType)
		{
		case TeamManage.Equip.RosterType.None:
			{
				return cardMgr.GetNonRosterPlayers();
			}
		case TeamManage.Equip.RosterType.RosterA:
		case TeamManage.Equip.RosterType.RosterB:
			{
				return cardMgr.GetRosterPlayers((int)setInfo.rosterFilterType);
			}
		}
		return null;
	}

	/// <summary>
	/// Sorts the list in place. LowOverall is the HighOverall order reversed, and any other sort
	/// type leaves the order unchanged.
	/// </summary>
	void	GetSortList(PlayerEquipManage.SetInfo setInfo, ref List<PlayerBase> pbs)
	{
		if (null == pbs || pbs.Count <= 0)
			return;

		switch (setInfo.playerSortType)
		{
		case TeamManage.Equip.PlayerSortType.HighOverall:
			{
				pbs.Sort(TeamManage.Utility.GetRosterInvenCompare);
			}
			break;
		case TeamManage.Equip.PlayerSortType.LowOverall:
			{
				pbs.Sort(TeamManage.Utility.GetRosterInvenCompare);
				pbs.Reverse();
			}
			break;
		case TeamManage.Equip.PlayerSortType.Latest:
			{
				pbs.Sort(TeamManage.Utility.GetPlayerCompareLatest);
			}
			break;
		}
	}

	/// <summary>
	/// Clicking the player who is already selected does nothing, and an unknown uID is ignored.
	/// Only the highlight is updated; the list is not rebuilt.
	/// </summary>
	void	OnClickPlayer(int uID)
	{
		if (setInfo.selPlayerUID == uID)
			return;

		var		pb = cardMgr.FindCard(uID);

		if (null != pb)
		{
			setInfo.SetPlayer(pb);
			uiPlayerEquipment.uiPlayerSelect.SetPlayerSelected(setInfo);
		}
	}

	private void		OnClickRosterFilter(TeamManage.Equip.RosterType type)
	{
		// RosterB needs roster 2 to be valid. This check runs before the same-type check, so the
		// message appears even when RosterB is already selected.
		if (TeamManage.Equip.RosterType.RosterB == type)
		{
			if (false == Singleton<RosterManager>.Inst.IsValidRoster(2))
			{
				MessageUI.Active(929069, 1.5f, true, false, null);
				return;
			}
		}

		if (setInfo.rosterFilterType == type)
			return;

		setInfo.SetRosterFilterType(type);
		// Rebuilding the list can change the selected player to the first entry of the new roster.
		ApplyPlayerSelectUI();
	}

	private void		OnOpenRosterFilterBox()
	{
		uiPlayerEquipment.uiPlayerSelect.uiPlayerList.OpenRosterFilterBox(setInfo);
	}

	private void		OnOpenPositionFilterBox()
	{
		uiPlayerEquipment.uiPlayerSelect.uiPlayerList.OpenFilterBox(setInfo);
	}

	private void		OnOpenPlayerSortBox()
	{
		uiPlayerEquipment.uiPlayerSelect.uiPlayerList.OpenSortBox(setInfo);
	}

	/// <summary>
	/// Position filter and sort changes only refresh the step UI's filter; the player list is not
	/// fetched again here.
	/// </summary>
	private void	OnClickPositionFilter(TeamManage.Equip.PlayerFilterType type)
	{
		if (setInfo.posFilterType == type)
			return;

		setInfo.SetPosFilterType(type);
		uiPlayerEquipment.uiPlayerSelect.RefreshFilter(setInfo);
	}

	private void	OnClickPlayerSort(TeamManage.Equip.PlayerSortType type)
	{
		if (setInfo.playerSortType == type)
			return;

		setInfo.SetSortType(type);
		uiPlayerEquipment.uiPlayerSelect.RefreshFilter(setInfo);
	}
	
	/// <summary>
	/// Maps a main position to its filter. For example, SS gives PosSS, while None, P, Max and any
	/// unlisted value give PosAll.
	/// </summary>
	private TeamManage.Equip.PlayerFilterType GetConvertPosFilterType(PlayerPosition type)
	{
		switch (type)
		{
		case PlayerPosition.C:		return TeamManage.Equip.PlayerFilterType.PosC;
		case PlayerPosition.DH:		return TeamManage.Equip.PlayerFilterType.PosDH;
		case PlayerPosition.FB:		return TeamManage.Equip.PlayerFilterType.Pos1B;
		case PlayerPosition.SB:		return TeamManage.Equip.PlayerFilterType.Pos2B;
		case PlayerPosition.TB:		return TeamManage.Equip.PlayerFilterType.Pos3B;
		case PlayerPosition.SS:		return TeamManage.Equip.PlayerFilterType.PosSS;
		case PlayerPosition.LF:		return TeamManage.Equip.PlayerFilterType.PosLF;
		case PlayerPosition.CF:		return TeamManage.Equip.PlayerFilterType.PosCF;
		case PlayerPosition.RF:		return TeamManage.Equip.PlayerFilterType.PosRF;
		case PlayerPosition.RP:		return TeamManage.Equip.PlayerFilterType.PosRP;
		case PlayerPosition.CP:		return TeamManage.Equip.PlayerFilterType.PosCP;
		case PlayerPosition.SP:     return TeamManage.Equip.PlayerFilterType.PosSP;

		case PlayerPosition.None:
		case PlayerPosition.P:
		case PlayerPosition.Max:
		default:		return TeamManage.Equip.PlayerFilterType.PosAll;
		}
	}

	private void OnOpenEquipFilterBox()
	{
	}

	private void OnOpenEquipSortBox()
	{
	}

	/// <summary>
	/// Unlike the sort handler, this one does not skip an unchanged type; it always resets the
	/// equipment list id.
	/// </summary>
	private void	OnClickEquipFilter(TeamManage.Equip.EquipFilterType type)
	{
		setInfo.SetEquipFilterType(type);
		setInfo.ResetEquipListEquipID();
	}

	private void	OnClickEquipSort(TeamManage.Equip.EquipSortType type)
	{
		if (setInfo.equipSortType == type)
			return;

		setInfo.SetEquipSortType(type);
		setInfo.ResetEquipListEquipID();
	}

	/// <summary>
	/// The slot's filter is set before the step change so that the material step is drawn with this
	/// slot's filter.
	/// </summary>
	private	void	OnSelectEquipTarget(EquipType equipType, EquipBase _eqBase)
	{
		setInfo.SetChangeDestEquip(_eqBase);

		OnClickEquipFilter(Equip.Utility.GetFilterTypeByEquipType(equipType));
		ChangeStepState(PlayerEquipManage.StepType.SelectEquipMaterial);

	}

	/// <summary>
	/// Choosing a material only records it and updates the highlight; equipping waits for the
	/// onOnEquip callback.
	/// </summary>
	private void OnSelectEquipMaterial(EquipBase _eqBase)
	{
		setInfo.SetChangeSrcEquip(_eqBase);
		uiSelectEquipMaterial.SetSelected(setInfo);
	}

	private void OnResetEquipTarget()
	{
		ChangeStepState(PlayerEquipManage.StepType.EquipSelect);
	}

	private void OnResetEquipMaterial()
	{
		setInfo.ResetChangeSrcEquip();
		uiSelectEquipMaterial.SetSelected(setInfo);
	}

	List<EquipBase>	GetEquipItemList()
	{
		return equipMgr.GetNoneEquips();
	}

	/// <summary>
	/// The destination is cleared on every entry to the slot step, so coming back from the material
	/// step drops the earlier target.
	/// </summary>
	private void	ApplySelectEquipTargetUI()
	{
		setInfo.ResetChangeDestEquip();

		if (null != uiSelectEquipTarget)
		{
			uiSelectEquipTarget.Apply(setInfo);
		}
	}

	private	void	ApplySelectEquipMaterialUI()
	{
		if (null != uiSelectEquipMaterial)
		{
			uiSelectEquipMaterial.Apply(setInfo, GetEquipItemList());
		}
	}

	/// <summary>
	/// Player and equipment pair kept from OnEquip until the dialog answer. OnUnEquip also writes
	/// tmpPlayerId.
	/// </summary>
	int		tmpPlayerId		= 0;
	int		tmpEquipUID		= 0;

	private void	OnEquip()
	{
		OnEquip(setInfo.selPlayer, setInfo.changeSrcEquip);
	}

	/// <summary>
	/// Null input refreshes the steps and logs an error. Nothing is shown unless isEQData is set.
	/// An empty slot gets a confirmation naming the item; a filled slot compares the first added
	/// stat of the current and the new equipment, and a tuning line is added when either one is
	/// tuned.
	/// </summary>
	private void	OnEquip(PlayerBase playerBase, EquipBase _eqBase)
	{
		if (null == playerBase || null == _eqBase)
		{
			Refresh();
			Debug.LogError("ERROR!!!!!!");
			return;
		}

		tmpPlayerId			= playerBase.uniqueID;
		tmpEquipUID			= _eqBase.uniqueID;

		if (_eqBase.isEQData)
		{
			string strContent = string.Empty;
			EquipUnit	unit = playerBase.GetEquip((EquipType)_eqBase.equipType);

			if(false == unit.isEquip)
			{
				// 비어있으면
				strContent = Manage.Utility.GetStringFormat(929066, Manage.Utility.GetItemName(_eqBase.itemID));

			}
			else
			{
				string statName = Manage.Utility.GetAddStatName(unit.equipData.addStat[0].statType);
				string itemStatName = Manage.Utility.GetAddStatName(_eqBase.equipData.addStat[0].statType);

				string Additionexp = string.Empty;

				if(_eqBase.isTuning || unit.equipBase.isTuning)
				{
					// Both sides start from text 929086 and are replaced only for the side that is
					// tuned, so the line reads, for example, "untuned ▶ new tuning".
					string	curTuning	= Manage.Utility.GetString(929086);
					string	expTuning	= Manage.Utility.GetString(929086);

					if (unit.equipBase.isTuning)
					{
						curTuning = Manage.Utility.GetStringFormat(932127, Manage.Utility.GetAddStatName(unit.equipBase.tuningAddStat.listStat[0].statType), unit.equipBase.tuningAddStat.listStat[0].statValue);
					}

					if (_eqBase.isTuning)
					{
						expTuning = Manage.Utility.GetStringFormat(932127, Manage.Utility.GetAddStatName(_eqBase.tuningAddStat.listStat[0].statType), _eqBase.tuningAddStat.listStat[0].statValue);
					}
					Additionexp = string.Format("\n{0} ▶ {1} ", curTuning, expTuning);

				}


				strContent = string.Format(Manage.Utility.GetString(929068),
				statName, unit.equipData.addStat[0].statValue,
				itemStatName, _eqBase.equipData.addStat[0].statValue);

				if(false == string.IsNullOrEmpty(Additionexp))
				{
					strContent += Additionexp;
				}
			}

			MessageBoxUI.Open(MsgType.OkCancel, OnEquip, NotiType.Question, Manage.Utility.GetString(929034)/*알림*/, strContent);
		}
	}
	/// <summary>
	/// The request is sent only on Ok, but the stored step becomes EquipSelect for either answer.
	/// </summary>
	private void	OnEquip(MsgID id)
	{
		if (id == MsgID.Ok)
			sceneProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(tmpPlayerId, tmpEquipUID);

		setInfo.SetStepType(PlayerEquipManage.StepType.EquipSelect);
	}

	void	OnUnEquip(EquipBase equip)
	{
		// Only one cost is set from the grade table: cost type 1 fills pointCost, and any other
		// type fills cashCost. For example, type 1 with value 100 gives pointCost 100 and cashCost
		// -1. With no grade data, both stay -1.
		int		pointCost	= -1;
		int		cashCost	= -1;

		// Without a selected player nothing happens. A null equipment shows a message instead of
		// the dialog.
		if (setInfo.isSelPlayer)
		{
			if (null != equip)
			{
				EquipGradeRelieveData egrData = EquipGradeRelieveTBL.GetData(equip.grade);
				if (null != egrData)
				{
					if (1 == egrData.gradeRelieveCostType)
					{
						pointCost = egrData.gradeRelieveCostValue;
					}
					else
					{
						cashCost = egrData.gradeRelieveCostValue;
					}
				}

				tmpPlayerId		= setInfo.selPlayerUID;
				tmpItemIDs		= new int[] { equip.uniqueID };
				string	strCheck = string.Format(Manage.Utility.GetString(929123));

				MessageItemCostBoxUI.OpenDialog(equip, MsgType.OkCancel, OnUnequip, NotiType.Question, Manage.Utility.GetString(929034) /*알림*/, strCheck, null, null, cashCost, pointCost);
			}
			else
			{
				MessageUI.Active(932104, 1.5f, true, false, null);
				return;
			}

		}
	}

	/// <summary>
	/// The cost is worked out again from setInfo.equipModeEQBase's grade, and nothing is sent if
	/// the point or cash check fails. When equipModeEQBase is null, the request is sent without a
	/// money check.
	/// </summary>
	private void	OnUnequip(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			if (null != setInfo.equipModeEQBase)
			{
				int		pointCost	= -1;
				int		cashCost	= -1;

				EquipGradeRelieveData egrData = EquipGradeRelieveTBL.GetData(setInfo.equipModeEQBase.grade);
				if (null != egrData)
				{
					if (1 == egrData.gradeRelieveCostType)
					{
						pointCost = egrData.gradeRelieveCostValue;
					}
					else
					{
						cashCost = egrData.gradeRelieveCostValue;
					}
					if (false == Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, pointCost))
					{
						return;
					}
					if (false == Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, cashCost))
					{
						return;
					}
				}
			}

			sceneProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM(tmpPlayerId, tmpItemIDs);

			setInfo.SetStepType(PlayerEquipManage.StepType.EquipSelect);
		}
	}

	/// <summary>
	/// Uses setInfo.eqUniqueID and only does so when isEQData is set.
	/// </summary>
	void	OnDelete()
	{
		if (setInfo.isEQData)
			OnDelete(setInfo.eqUniqueID);
	}

	void	OnDeleteEquip(EquipBase _eqBase)
	{
		OnDelete(_eqBase.uniqueID);
	}

	void	OnDelete(int eqUniqueID)
	{
		// The id is stored before the lookup. If the equipment is not found, the id is cleared and
		// only an Ok message is shown.
		tmpDeleteEquipUniqueIDs = new int[] { eqUniqueID };

		EquipBase	_equip = equipMgr.FindEquip(eqUniqueID);
		if (null != _equip)
		{
			string	strCheck = string.Format(Manage.Utility.GetString(929040),
				Manage.Utility.GetString(_equip.itemData.itemName));
			MessageBoxUI.Open(MsgType.OkCancel, OnDelete, NotiType.Question, Manage.Utility.GetString(929034), strCheck);
		}
		else
		{
			tmpDeleteEquipUniqueIDs = null;
			MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(929059));
		}
	}

	private void	OnDelete(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			// After the delete request, the source selection is cleared so the material step no
			// longer points at the deleted equipment.
			sceneProtocol.OnSend_R_EQUIP_DELETE(tmpDeleteEquipUniqueIDs);

			setInfo.ResetChangeSrcEquip();
			setInfo.SetStepType(stateMgr.currentState);
		}
	}

	/// <summary>
	/// Transcended equipment opens the upgrade box with both the exp-up and transcend callbacks.
	/// Any other equipment opens the exp-up box with only onExpup set. The two conditions exclude
	/// each other, so exactly one box opens.
	/// </summary>
	private void	OnEquipExpUp(EquipBase _eqBase)
	{
		if (null != _eqBase)
		{
			if (_eqBase.isTranscend)
			{
				EquipItemUpgradeBoxUI.Open(_eqBase, OnEquipExpup, OnEquipTranscend);			
			}

			if (false == _eqBase.isTranscend)
			{
				PlayerEquipExpupBoxUI ui = PlayerEquipExpupBoxUI.Open(_eqBase);
				if (null != ui)
				{
					ui.onExpup = OnEquipExpup;
				}
			}
		}
	}

	/// <summary>
	/// Same branching as OnEquipExpUp: the choice of box depends on isTranscend, not on which
	/// button was pressed.
	/// </summary>
	private void	OnEquipTranscend(EquipBase _eqBase)
	{
		if (null != _eqBase)
		{
			if (_eqBase.isTranscend)
			{
				EquipItemUpgradeBoxUI.Open(_eqBase, OnEquipExpup, OnEquipTranscend);

			}
			else
			{
				PlayerEquipExpupBoxUI ui = PlayerEquipExpupBoxUI.Open(_eqBase);
				if (null != ui)
				{
					ui.onExpup = OnEquipExpup;
				}
			}
		}
	}

	private void	OnEquipTuning(EquipBase _eqBase)
	{
		if (null != _eqBase)
		{
			// The box reports back through the OnEquipTuning(int, int) overload, which sends the
			// request.
			EquipTuningBoxUI.Open(_eqBase, OnEquipTuning);
		}
	}

	private void	OnClickEquipSlotFlip()
	{
		// The flip state lives in setInfo and is pushed to the UI, so it is kept across steps.
		setInfo.SetEquipSlotFlip(!setInfo.isEquipSlotFlip);
		uiPlayerEquipment.uiPlayerSelect.SetEquipSlotFlip(setInfo.isEquipSlotFlip);
	}

	void	OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas, List<ItemData> packDatas)
	{
		// If the chosen source equipment is among the materials being consumed, it is cleared
		// before the request is sent.
		if (setInfo.isInvalidchangeSrcEquip)
		{
			if (null != matEquipUIDs)
			{
				foreach (int uid in matEquipUIDs)
				{
					if (setInfo.changeSrcEquip.uniqueID == uid)
						setInfo.ResetChangeSrcEquip();
				}

			}
		}

		// The step is recorded after the send so that Refresh can come back to the same step.
		sceneProtocol.OnSend_R_EQUIP_EXPUP(eqUID, matEquipUIDs, itemDatas, packDatas);

		setInfo.SetStepType(stateMgr.currentState);
	}

	/// <summary>
	/// Sends the transcend request and records the current step, in the same way as the exp-up
	/// handler.
	/// </summary>
	private void	OnEquipTranscend(int eqUID, List<Net.GProtocol.TranscendItemInfo> srcItems)
	{
		sceneProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);

		setInfo.SetStepType(stateMgr.currentState);
	}

	private void	OnEquipTuning(int eqUID, int tuningID)
	{
		// Sends the tuning request and records the current step for Refresh.
		sceneProtocol.OnSend_R_EQUIP_TUNING(eqUID, tuningID);

		setInfo.SetStepType(stateMgr.currentState);
	}
}

//===================================================================================================

public class PlayerEquipmentSceneUI : UIManager
{
	/// <summary>
	/// Slots 0, 1 and 2 in Init hold these three step UIs in this order.
	/// </summary>
	public EquipmentPlayerSelectStepUI		uiPlayerSelect;
	public EquipmentTargetSelectStepUI		uiSelectEquipTarget;
	public EquipmentMaterialSelectStepUI	uiSelectEquipMaterial;


	/// <summary>
	/// NewBases(3) reserves the three slots before base.Init. Each step UI is registered in its
	/// fixed slot, and all are then hidden so none shows until the scene picks a step.
	/// </summary>
	public override void	Init()
	{
		NewBases(3);

		// 초기화
		base.Init();

		// UI 기본 화면 설정
		Active<EquipmentPlayerSelectStepUI>(0, new UIResc(uiPlayerSelect), null);
		Active<EquipmentTargetSelectStepUI>(1, new UIResc(uiSelectEquipTarget), null);
		Active<EquipmentMaterialSelectStepUI>(2, new UIResc(uiSelectEquipMaterial), null);
		
		SetActiveAll(false);
	}

	public override void	Clear()
	{
		base.Clear();
	}

	// 갱신
	public void Refresh()
	{

	}

}
