/*
 * Drives the staff roster screen as a three-step state machine (Wait, Select, Change) over one
 * shared StaffRosterSetInfo. That object records the destination card, the source card, the
 * selected slot, and the sort and filter types. Enter clears the selection, wires the UI callbacks
 * to the handlers here, builds the state manager once, and applies the Wait step. Clicks on lineup
 * slots and inventory cards rewrite setInfo first, then call ChangeStepState, then re-apply the
 * affected UI groups from setInfo. Lineup changes, optimisation and switches are sent as
 * sceneProtocol requests.
 */
using UnityEngine;
using System.Collections.Generic;


public class StaffRosterScene : TeamManageSubScene
{
    bool isInit = false;

    public TStateManager<TeamManage.Roster.StepType> stateMgr { get; private set; }
    public StaffRosterSetInfo setInfo { get; private set; }

    public StaffRosterSceneUI rosterUI { get; private set; }

    public StaffRosterScene(TeamManageScene root, TeamManageSubScene.Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene)
    {
        // Roster_A maps to roster number 1, and every other sub-scene type maps to 2.
        int rosterNo = type == TeamManageSubScene.Type.Roster_A ? 1 : 2;
        setInfo = new StaffRosterSetInfo(rosterNo);
    }

    public override void Enter()
    {
        base.Enter();

        // Both selections and the slot are cleared on each entry, so picks from an earlier visit
        // do not carry over.
        setInfo.SetDestCard(null, TeamManage.Roster.SelectCardType.None);
        setInfo.SetSrcCard(null, TeamManage.Roster.SelectCardType.None);
        setInfo.SetSelectSlotType(StaffPosition.None);

        rosterUI = this.sceneUI.ActiveStaffRosterSceneUI();
        rosterUI.SetActiveAll(false);

        // Each step panel's onEnterEvent points to the matching Apply*Step method, so a step fills
        // itself from setInfo when the state manager enters it.
        if (null != rosterUI)
        {
            rosterUI.onPreview = OnClickPreview;
            rosterUI.onAutoLineup = OnClickAutoLineup;
            rosterUI.onClickDescCancel = OnClickDestSelectClear;
            rosterUI.onClickSrcCancel = OnClickSrcSelectClear;
            rosterUI.onClickDescInfoDetail = OnClickDestDetailInfo;
            rosterUI.onClickSrcInfoDetail = OnClickSrcDetailInfo;
            rosterUI.onClickSort = OnClickSort;
            rosterUI.onClickFilter = OnClickFilter;
            rosterUI.onClickShop = OnClickShop;

            //Wait
            rosterUI.uiWaitStep.onEnterEvent = ApplyWaitStep;
            rosterUI.uiWaitStep.onClickSkillInfo = OnClickSkillDetailInfo;
            rosterUI.uiWaitStep.onClickStaffDetailBox = OnClickStaffDetailBox;
            rosterUI.uiWaitStep.onClickSwitch = OnClickSwitch;

            //Select
            rosterUI.uiSelectStep.onEnterEvent = ApplySelectStep;
            rosterUI.uiSelectStep.onClickSkillInfo = OnClickSkillDetailInfo;
            rosterUI.uiSelectStep.onClickExpUp = OnClickExpUp;
            rosterUI.uiSelectStep.onClickTranscent = OnClickTranscent;
            rosterUI.uiSelectStep.onClickTraining = OnClickTraining;

            //Change
            rosterUI.uiChangeStep.onEnterEvent = ApplyChangeStep;
            rosterUI.uiChangeStep.onClickSkillInfo = OnClickSkillDetailInfo;

            rosterUI.uiLineupGroup.onClickLineupSlot = OnClickSlotCard;
            rosterUI.uiLineupGroup.onPressCard = OnLongPressDetailInfo;
            rosterUI.uiLineupGroup.onUnEquipCard = OnClickUnEquipCard;

            rosterUI.uiInvenGroup.onClickCard = OnClickInvenCard;
            rosterUI.uiInvenGroup.onClickEquipCard = OnClickEquipCard;
            rosterUI.uiInvenGroup.onPressCard = OnLongPressDetailInfo;

            // Sort and filter choices come back through the sort and filter boxes to OnSortByInven
            // and OnFilterByInven.
            rosterUI.uiSortBox.onClickSort = OnSortByInven;
            rosterUI.uiFilterBox.onClickFilter = OnFilterByInven;
        }

        if (false == isInit)
        {
            // The state manager is built only on the first entry, from the step panels of the
            // rosterUI active at that time.
            isInit = Initialize();
        }

        Apply();
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();

        rosterUI = this.sceneUI.InactiveStaffRosterSceneUI();
    }

    public override bool OnBack()
    {
        return base.OnBack();
    }

    public override void Adjust()
    {
        base.Adjust();
        // Adjust forwards the current selection so the UI can rebuild around it.
        rosterUI.Adjust(setInfo);
    }    

    bool Initialize()
    {
        stateMgr = new TStateManager<TeamManage.Roster.StepType>(null);

        if (null != stateMgr)
        {
            stateMgr.Initialize();

			// Each step panel is registered under its StepType, so ChangeState can run that
			// panel's Enter and Exit.
			stateMgr.Add(TeamManage.Roster.StepType.Wait, rosterUI.uiWaitStep);
			stateMgr.Add(TeamManage.Roster.StepType.Select, rosterUI.uiSelectStep);
			stateMgr.Add(TeamManage.Roster.StepType.Change, rosterUI.uiChangeStep);
        }

        return true;
    }

	public void Apply()
	{
        // The Wait step is entered before the whole UI is applied, so ApplyWaitStep resets setInfo
        // before the groups read it.
        ChangeStepState(TeamManage.Roster.StepType.Wait);
        rosterUI.Apply(setInfo);
	}


	/// <summary>
	/// StepState
	/// </summary>

	public void ChangeStepState(TeamManage.Roster.StepType selStepType)
	{
        // The step type is stored first because entering a step runs its Apply*Step, which reads
        // setInfo.
        setInfo.SetStepType(selStepType);
		stateMgr.ChangeState(selStepType, true);
	}

	public void ApplyWaitStep()
	{
        // Entering Wait resets setInfo before the Wait panel shows it.
        setInfo.Reset();

		rosterUI.uiWaitStep.Apply(setInfo);
	}

	public void ApplySelectStep()
	{
		rosterUI.uiSelectStep.Apply(setInfo);
	}

    public void ApplyChangeStep()
    {
        rosterUI.uiChangeStep.Apply(setInfo);
    }

    /// <summary>
    /// OnClick Event
    /// </summary>

    public void OnClickPreview()
    {
        Roster roster = rosterMgr.FindRoster(setInfo.rosterNo);

        if (null != roster)
        {
            TeamManagePreviewBoxUI box = TeamManagePreviewBoxUI.Open(roster, true, true);

            if (null != box)
            {
                // A long press inside the preview opens player detail for that card's uID; an
                // unknown uID is ignored.
                box.onPressCard = (int uID) =>
                {
                    PlayerBase pb = cardMgr.FindCard(uID);

                    if (null != pb)
                    {
                        PlayerDetailBoxUI.OpenDetail(pb, PlayerDetailBoxUI.Type.Defalut, 63);
                    }
                };
            }
        }
    }

    public void OnClickAutoLineup()
    {
        // Nothing happens for a roster number that rosterMgr does not treat as valid.
        if (false == rosterMgr.IsValidRoster(setInfo.rosterNo))
            return;

        System.Collections.Generic.List<StaffBase> optLst = null;

        // If optimisation fails, a message is shown and no request is sent.
        if (false == StaffOptimizer.OptimizeStaff(out optLst, setInfo.rosterNo))
        {
            MessageUI.Active(925311);
            return;
        }

        // When the optimised list matches the current lineup, an alert is shown instead of sending
        // a request.
        bool isSame = StaffOptimizer.CompareStaff(optLst, setInfo.rosterNo);

        if(isSame)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925312);
            return;
        }

        sceneProtocol.OnSend_R_STAFF_LINEUP_OPTIMIZE(setInfo.rosterNo, optLst);
    }

    /// <summary>
    /// Staff Roster Active Wait or Select
    /// </summary>

    public void OnClickSlotCard(StaffPosition position)
    {
        // From Wait, a slot click makes that slot's staff the destination, records the slot, and
        // moves to Select.
        if (stateMgr.currentState == TeamManage.Roster.StepType.Wait)
        {
            setInfo.SetDestCard(setInfo.roster[(int)position], TeamManage.Roster.SelectCardType.Lineup);
            setInfo.SetSelectSlotType(position);

            ChangeStepState(TeamManage.Roster.StepType.Select);

            rosterUI.Apply(setInfo);
        }
        else if (stateMgr.currentState == TeamManage.Roster.StepType.Select)
        {
            // With a lineup destination, clicking the same slot toggles back to Wait, and another
            // slot becomes the new destination. For example, Pitcher selected then Pitcher clicked
            // returns to Wait; Head clicked instead selects Head.
            if (setInfo.destStaff.selType == TeamManage.Roster.SelectCardType.Lineup)
            {
                if (setInfo.selectSlotType == position)
                {
                    ChangeStepState(TeamManage.Roster.StepType.Wait);
                    rosterUI.Apply(setInfo);
                }
                else
                {
                    setInfo.SetDestCard(setInfo.roster[(int)position], TeamManage.Roster.SelectCardType.Lineup);
                    setInfo.SetSelectSlotType(position);

                    ChangeStepState(TeamManage.Roster.StepType.Select);
                    rosterUI.Apply(setInfo);
                }
            }
            else
            {
                // With an inventory destination, clicking the slot at that staff's position turns
                // the inventory card into the source and the slot occupant into the destination,
                // then moves to Change. Any other slot drops the inventory pick and selects that
                // slot.
                if (setInfo.destStaff.position == position)
                {
                    setInfo.SetSrcCard(setInfo.destStaff.staff, setInfo.destStaff.selType);
                    setInfo.SetDestCard(setInfo.roster[(int)position], TeamManage.Roster.SelectCardType.Lineup);
                    setInfo.SetSelectSlotType(position);

                    ChangeStepState(TeamManage.Roster.StepType.Change);
                    // Only the selection marks and the lineup group are refreshed here, so the
                    // inventory list is not rebuilt.
                    rosterUI.uiInvenGroup.SetSelected(setInfo);
                    rosterUI.uiLineupGroup.Apply(setInfo);
                }
                else
                {
                    setInfo.SetDestCard(setInfo.roster[(int)position], TeamManage.Roster.SelectCardType.Lineup);
                    setInfo.srcStaff.Reset();
                    setInfo.SetSelectSlotType(position);

                    ChangeStepState(TeamManage.Roster.StepType.Select);
                    rosterUI.Apply(setInfo);
                }
            }
        }
        else if (stateMgr.currentState == TeamManage.Roster.StepType.Change)
        {
            // In Change, clicking the selected slot again turns the source back into an inventory
            // destination and returns to Select. Another slot restarts Select on that slot.
            if (setInfo.selectSlotType == position)
            {
                setInfo.SetDestCard(setInfo.srcStaff.staff, TeamManage.Roster.SelectCardType.Inven);
                setInfo.srcStaff.Reset();
                
                ChangeStepState(TeamManage.Roster.StepType.Select);
                rosterUI.uiInvenGroup.SetSelected(setInfo);
                rosterUI.uiLineupGroup.Apply(setInfo);
            }
            else
            {
                setInfo.SetDestCard(setInfo.roster[(int)position], TeamManage.Roster.SelectCardType.Lineup);
                setInfo.srcStaff.Reset();
                setInfo.SetSelectSlotType(position);
                
                ChangeStepState(TeamManage.Roster.StepType.Select);
                rosterUI.Apply(setInfo);
            }
        }
    }

    /// <summary>
    /// Staff Inventory Active Wait or Select
    /// </summary>

    public void OnClickInvenCard(int uniqueID)
    {
        if (stateMgr.currentState == TeamManage.Roster.StepType.Wait)
        {
            // The selected slot follows the picked staff's position, so the lineup shows the slot
            // the card would fill.
            setInfo.SetDestCard(staffMgr.FindCard(uniqueID), TeamManage.Roster.SelectCardType.Inven);
            setInfo.SetSelectSlotType(setInfo.destStaff.position);

            ChangeStepState(TeamManage.Roster.StepType.Select);

            rosterUI.uiLineupGroup.Apply(setInfo);
            // The inventory is rebuilt from setInfo.staffs so the new destination is marked.
            rosterUI.uiInvenGroup.Apply(setInfo, setInfo.staffs);
        }
        else if (stateMgr.currentState == TeamManage.Roster.StepType.Select)
        {
            if (setInfo.destStaff.selType == TeamManage.Roster.SelectCardType.Inven)
            {
                // Clicking the current inventory destination again toggles back to Wait.
                if (setInfo.destStaff.uID == uniqueID)
                {
                    ChangeStepState(TeamManage.Roster.StepType.Wait);
                    rosterUI.Apply(setInfo);
                }
                else
                {
                    setInfo.SetDestCard(staffMgr.FindCard(uniqueID), TeamManage.Roster.SelectCardType.Inven);
                    setInfo.SetSelectSlotType(setInfo.destStaff.position);

                    ChangeStepState(TeamManage.Roster.StepType.Select);

                    rosterUI.uiLineupGroup.Apply(setInfo);
                    rosterUI.uiInvenGroup.SetSelected(setInfo);
                }
            }
            else
            {
                // With a lineup destination, the clicked inventory card becomes the source and the
                // step moves to Change.
                setInfo.SetSrcCard(staffMgr.FindCard(uniqueID), TeamManage.Roster.SelectCardType.Inven);

                ChangeStepState(TeamManage.Roster.StepType.Change);

                rosterUI.uiInvenGroup.SetSelected(setInfo);
                rosterUI.uiLineupGroup.Apply(setInfo);
            }
        }
        else if (stateMgr.currentState == TeamManage.Roster.StepType.Change)
        {
            // In Change, clicking the current source drops it and returns to Select; any other
            // card replaces the source.
            if (setInfo.srcStaff.uID == uniqueID)
            {
                setInfo.srcStaff.Reset();
                ChangeStepState(TeamManage.Roster.StepType.Select);

                rosterUI.uiInvenGroup.SetSelected(setInfo);
                rosterUI.uiLineupGroup.Apply(setInfo);
            }
            else
            {
                setInfo.SetSrcCard(staffMgr.FindCard(uniqueID), TeamManage.Roster.SelectCardType.Inven);
                ChangeStepState(TeamManage.Roster.StepType.Change);

                rosterUI.uiInvenGroup.SetSelected(setInfo);
                rosterUI.uiLineupGroup.Apply(setInfo);
            }
        }
    }

    /// <summary>
    /// Select Clear
    /// </summary>

    public void OnClickDestSelectClear()
    {
        // In Select, both picks and the slot are cleared and the step returns to Wait. In Change,
        // the source is turned into an inventory destination and the step returns to Select. In
        // other steps nothing happens.
        if (stateMgr.currentState == TeamManage.Roster.StepType.Select)
        {
            setInfo.destStaff.Reset();
            setInfo.srcStaff.Reset();
            setInfo.SetSelectSlotType(StaffPosition.None);

            ChangeStepState(TeamManage.Roster.StepType.Wait);
            rosterUI.Apply(setInfo);
        }
        else if (stateMgr.currentState == TeamManage.Roster.StepType.Change)
        {
            setInfo.SetDestCard(setInfo.srcStaff.staff, TeamManage.Roster.SelectCardType.Inven);
            setInfo.srcStaff.Reset();

            ChangeStepState(TeamManage.Roster.StepType.Select);

            rosterUI.uiInvenGroup.SetSelected(setInfo);
            rosterUI.uiLineupGroup.Apply(setInfo);
        }
    }

    public void OnClickSrcSelectClear()
    {
        // The source is dropped, and the step becomes Select whatever the current step is.
        setInfo.srcStaff.Reset();

        ChangeStepState(TeamManage.Roster.StepType.Select);

        rosterUI.uiInvenGroup.SetSelected(setInfo);
        rosterUI.uiLineupGroup.Apply(setInfo);
    }

    /// <summary>
    /// Detail Info
    /// </summary>

    public void OnClickDestDetailInfo()
    {
        // When both picks have a positive uID, the comparison box opens with both staff and the
        // change and switch handlers. Otherwise only the destination staff is shown.
        if (null != setInfo.destStaff && 0 < setInfo.destStaff.uID && null != setInfo.srcStaff && 0 < setInfo.srcStaff.uID)
        {
            StaffDetailBoxUI.Open(setInfo.destStaff.staff, setInfo.destRosterNo, setInfo.srcStaff.staff, setInfo.srcRosterNo, OnClickChange, OnClickSwitch);
        }
        else
        {
            StaffDetailBoxUI.Open(setInfo.destStaff.staff,setInfo.rosterNo, OnClickSwitch);
        }
    }

    public void OnClickSrcDetailInfo()
    {
        // Same rule as OnClickDestDetailInfo, except that the single-staff fallback shows the
        // source staff.
        if (null != setInfo.destStaff && 0 < setInfo.destStaff.uID && null != setInfo.srcStaff && 0 < setInfo.srcStaff.uID)
        {
            StaffDetailBoxUI.Open(setInfo.destStaff.staff, setInfo.destRosterNo, setInfo.srcStaff.staff, setInfo.srcRosterNo, OnClickChange, OnClickSwitch);
        }
        else
        {
            StaffDetailBoxUI.Open(setInfo.srcStaff.staff, setInfo.rosterNo, OnClickSwitch);
        }
    }

    public void OnLongPressDetailInfo(int uniqueID)
    {
        //Diff Info 
        if (null != setInfo.destStaff && 0 < setInfo.destStaff.uID && null != setInfo.srcStaff && 0 < setInfo.srcStaff.uID)
        {
            StaffDetailBoxUI box = StaffDetailBoxUI.Open(setInfo.destStaff.staff, setInfo.destRosterNo, setInfo.srcStaff.staff, setInfo.srcRosterNo, OnClickChange, OnClickSwitch);
        }
        else
        {
            // When no comparison applies, the pressed staff is looked up by uID, and an unknown
            // uID opens nothing.
            StaffBase sb = staffMgr.FindCard(uniqueID);

            if (null != sb)
            {
                StaffDetailBoxUI box = StaffDetailBoxUI.Open(staffMgr.FindCard(uniqueID), setInfo.rosterNo, OnClickSwitch);
            }
        }
    }

    /// <summary>
    /// Switch
    /// </summary>

    public void OnClickStaffDetailBox(StaffPosition position)
    {
        // When IsEquip2SlotType holds for the slot, detail opens for the staff in it; otherwise
        // the shop popup opens.
        if(setInfo.roster.IsEquip2SlotType((int)position))
            StaffDetailBoxUI.Open(setInfo.roster[(int)position], setInfo.rosterNo, OnClickSwitch);
        else
            ShopPopUp.Open();
    }
    /// <summary>
    /// Move Shop
    /// </summary>
    public void OnClickShop()
    {
        ShopPopUp.Open();
    }

    /// <summary>
    ///  StaffHead In Event
    /// </summary>

    public void OnClickExpUp()
    {
        // Each of these three handlers needs a valid destination, stores that staff in
        // Staff.App.Agent, then calls AppMove.Action with its own fixed arguments.
        if (false == setInfo.destStaff.isValid) return;

        Staff.App.Agent.Set(setInfo.destStaff.staff, false);
        AppMove.Action(200, 51);
    }

    public void OnClickTranscent()
    {
        if (false == setInfo.destStaff.isValid) return;

        Staff.App.Agent.Set(setInfo.destStaff.staff, false);
        AppMove.Action(200, 53);
    }

    public void OnClickTraining()
    {
        if (false == setInfo.destStaff.isValid) return;

        Staff.App.Agent.Set(setInfo.destStaff.staff, false);
        AppMove.Action(200, 54);
    }

	public void OnClickSkillDetailInfo(int skillUID)
	{
        StaffSkillDetailBoxUI.Open(skillUID);
	}

    /// <summary>
    /// Staff Card ( Equip or Unequip )
    /// </summary>

    public void OnClickEquipCard()
    {
        // Equipping sends the source staff's uID and position, with the roster number and position
        // narrowed to byte.
        sceneProtocol.OnSend_R_STAFF_LINEUP_REGIST(setInfo.srcStaff.uID, (byte)setInfo.rosterNo, (byte)setInfo.srcStaff.position);
    }

    public void OnClickUnEquipCard()
    {
        // Unequipping sends the roster number and the destination's position, both narrowed to
        // byte.
        sceneProtocol.OnSend_R_STAFF_LINEUP_REGIST_CANCLE((byte)setInfo.rosterNo, (byte)setInfo.destStaff.position);
    }

    void OnClickChange(StaffBase sBase)
    {
        // The comparison box calls this with the staff it chose, so that staff's own uID and
        // position are sent.
        sceneProtocol.OnSend_R_STAFF_LINEUP_REGIST(sBase.uniqueID, (byte)setInfo.rosterNo, (byte)sBase.position);
    }

    /// <summary>
    /// Sorting Filtering
    /// </summary>

    void OnClickSort()
    {
        rosterUI.uiSortBox.Apply(setInfo.sortType);
    }

    void OnClickFilter()
    {
        rosterUI.uiFilterBox.Apply(setInfo);
    }

    /// <summary>
    /// Sorting Filtering to Inven Group
    /// </summary>
    void OnSortByInven(Staff.SortType type, bool forced)
    {
        // setInfo is updated first because Refresh reads the sort type through Sorting.
        // SetSelected then re-marks the rebuilt cards.
        setInfo.SetSortType(type);
        rosterUI.uiInvenGroup.Refresh();
        rosterUI.uiInvenGroup.SetSelected(setInfo);
        rosterUI.uiSortBox.CloseSortUI();
    }

    void OnFilterByInven(Staff.FilterType type, bool forced)
    {
        // Same order as sorting, because Refresh reads the filter type through Filtering.
        setInfo.SetFilterType(type);
        rosterUI.uiInvenGroup.Refresh();
        rosterUI.uiInvenGroup.SetSelected(setInfo);
        rosterUI.uiFilterBox.CloseFiterUI();
    }

    /// <summary>
    /// 감독 변경
    /// </summary>
    void OnClickSwitch(int nUniqueID)
    {        
        // The detail boxes and the Wait panel pass the uID of the staff to switch here.
        sceneProtocol.OnSend_R_STAFF_CARD_SWITCH(nUniqueID);
    }
}
