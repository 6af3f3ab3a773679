/*
 * Runs the team-management sub-scene where a staff card's experience is raised by feeding it
 * material cards and card packs. SetInfo holds the selection state; Enter and Adjust reset it,
 * pass in the staff held by the shared agent if one is selected, then push it to the UI. Each UI
 * callback changes setInfo and then refreshes the UI with Apply or Adjust. Exit hides the UI and
 * clears the agent.
 */
using UnityEngine;
using Staff;
using Staff.Expup;

public class StaffExpupScene : TeamManageSubScene
{
    public StaffExpupSceneUI uiExpupScene { get; private set; }
    /// <summary>
    /// Created once in the constructor and reused on every Enter, so it must be reset before each
    /// visit.
    /// </summary>
    public SetInfo setInfo { get; private set; }

    public StaffExpupScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.StaffExpup, bRootScene, bBackScene)
    {
        this.setInfo = new SetInfo();
    }

    public override void Enter()
    {
        base.Enter();

        // Reset first so a selection left from an earlier visit does not mix with the newly passed
        // staff.
        setInfo.ResetTargetBase();

        if (Staff.App.Agent.isSelStaff)
            setInfo.SetStaffCard(Staff.App.Agent.selBase);
        
        uiExpupScene = this.sceneUI.ActiveStaffExpupSceneUI();
        // Callbacks are only wired when the UI could be activated.
        if (null != uiExpupScene)
        {
            uiExpupScene.Apply(setInfo);

            uiExpupScene.onClickCard    = this.OnClickCard;
            uiExpupScene.onClickCardPack= this.OnClickCardPack;
            uiExpupScene.onUnSelected   = this.OnUnSelected;
            uiExpupScene.onExpupOK      = this.OnExpupOK;
            uiExpupScene.onStaffList    = this.OnStaffList;
            uiExpupScene.onAutoSelect   = this.OnAutoSelect;
            uiExpupScene.onAutoSelectByCardPack = this.OnAutoSelectByCardPack;
            uiExpupScene.onExpMode      = this.OnExpMode;
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.StaffManage), null);
    }

    public override void Execute()  { }
    public override void Exit()
    {
        sceneUI.InactiveStaffExpupSceneUI();

        // Clearing the agent means the next Enter starts with no preselected staff unless one is
        // set again.
        Staff.App.Agent.Clear();
    }

    public override void Adjust()
    {
        base.Adjust();

        setInfo.ResetTargetBase();

        if (Staff.App.Agent.isSelStaff)
            setInfo.SetStaffCard(Staff.App.Agent.selBase);

        uiExpupScene.Adjust(setInfo);
    }

    private void OnClickCard(StaffBase stBase)
    {
        // Limits apply only when a target exists and the clicked card is not already a material. A
        // card that is already a material skips the checks and goes straight to SetStaffCard.
        // Material count is checked before the result-experience cap.
        if(setInfo.isTarget && !setInfo.IsEqurlsByMaterialBases(stBase))
        {
            if (setInfo.isMaterialCountMax)
            {
                MessageUI.Active(929470, 1.5f, true, false, null, true);
                return;
            }
            
            if (setInfo.isResultExpMax)
            {
                MessageUI.Active(929431, 1.5f, true, false, null, true);
                return;
            }
        }

        setInfo.SetStaffCard(stBase);
        uiExpupScene.Apply(setInfo);
    }
    private void OnClickCardPack(StaffExpupHelper.HelpItem hpItem)
    {
        // The checks run in the opposite order to OnClickCard: the result-experience cap comes
        // before the pack count.
        if(setInfo.isTarget && !setInfo.IsEqualsByCardPack(hpItem))
        {
            if (setInfo.isResultExpMax)
            {
                MessageUI.Active(929431, 1.5f, true, false, null, true);
                return;
            }
            else if (setInfo.isCardPackCountMax)
            {
                MessageUI.Active(929470, 1.5f, true, false, null, true);
                return;
            }
        }

        setInfo.SetCardPack(hpItem);
        uiExpupScene.Adjust(setInfo);
    }

    private void OnUnSelected()
    {
        setInfo.ResetTargetBase();
        uiExpupScene.Apply(setInfo);
    }

    private void OnExpupOK()
    {
        if (!setInfo.isTarget)
            return;

        if (!setInfo.isMaterial && !setInfo.isCardPackMaterial)
            return;

        // Asks for confirmation if any selected material has experience or a non-positive maxExp.
        // For example, currExp 0 and maxExp 100 sends with no prompt, while currExp 30 opens the
        // prompt. Card packs are not checked.
        bool bConfim = false;
        foreach(var V in setInfo.selMaterialBases)
        {
            if(0 < V.currExp || 0 >= V.maxExp)
            {
                bConfim = true;
                break;
            }
        }

        if (bConfim)
        {
            MessageBoxUI.Open(MsgType.OkCancel, 929451,
                delegate(MsgID id)
                {
                    // The request goes only on Ok; Cancel leaves the selection unchanged.
                    if (id == MsgID.Ok)
                        sceneProtocol.OnSend_R_STAFF_EXPUP(setInfo.targetBase, setInfo.selMaterialBases, setInfo.cardPackHelper.items);
                },
                NotiType.Notification);            
        }
        else
        {
            sceneProtocol.OnSend_R_STAFF_EXPUP(setInfo.targetBase, setInfo.selMaterialBases, setInfo.cardPackHelper.items);
        }
    }
    private void OnStaffList()
    {
        AppMove.Action(200, 50);
    }
    private void OnAutoSelect()
    {
        setInfo.SetAutoSelect();
        uiExpupScene.Apply(setInfo);
    }
    
	private void OnAutoSelectByCardPack()
	{
        setInfo.SetAutoSelectByCardPack();
        uiExpupScene.Apply(setInfo);
	}

    private void OnExpMode(ExpModeType type)
    {
        // The UI is refreshed only when SetExpModeType reports a change.
        if(setInfo.SetExpModeType(type))
        {
            uiExpupScene.Apply(setInfo);
        }
    }
}
