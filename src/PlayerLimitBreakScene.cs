/*
 * Scene controller that owns the limit-break SetInfo and moves it between the UI and the server.
 * Enter resets the info, takes a player picked in the inventory, activates the scene UI and
 * connects its callbacks. Card clicks go to target or material handling depending on the current
 * step, and each change redraws the UI through Apply(setInfo). Server requests go through
 * sceneProtocol: a price lookup after a target is chosen, the limit break itself, and unlocking a
 * locked material card.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerLimitBreakScene : TeamManageSubScene
{
    //-------------------------------------------------------------------------------------------
    // variable block

    #region = public/protected variable =
    public PlayerLimitBreakSceneUI uiLimitBreakScene { get; private set; }

    /// <summary>
    /// Created once in the constructor and reused across Enter calls, which reset it rather than
    /// replace it.
    /// </summary>
    public TeamManage.Limit.SetInfo setInfo { get; private set; }
    #endregion

    //-------------------------------------------------------------------------------------------
    // method block

    public PlayerLimitBreakScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, TeamManageSubScene.Type.PlayerLimitBreak, bRootScene, bBackScene)
    {
        // The info exists before Enter, so Refresh and the callbacks never see a null setInfo.
        setInfo = new TeamManage.Limit.SetInfo();
        setInfo.ResetTargetBase();
    }

    /// <summary>
    /// Enter this instance.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        // Set Info
        setInfo.ResetTargetBase();
        setInfo.SetStepType(TeamManage.Limit.SetInfo.StepType.Wait_None);
      
        // 인벤토리에서 왔을 경우 선수를 셋팅해준다.
        if (TeamManage.App.Utility.isSelPlayer)
        {
            // The inventory pick is used as the card and then cleared, so a later Enter does not
            // select it again.
            setInfo.SetCard(TeamManage.App.Utility.selPlayer);
            TeamManage.App.Utility.ClearSelPlayer();
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.PlayerLimitBreak));
        // scene change
        AppScene.Change((int)this.sceneType);

        // load ui
        uiLimitBreakScene = sceneUI.ActivePlayerLimitBreakUI();
        // Callbacks are connected only when the UI was activated; otherwise the scene runs without
        // a UI.
        if (null != uiLimitBreakScene)
        {
            //@init            
            uiLimitBreakScene.Reset();

            //@note Event Method
            uiLimitBreakScene.onTargetClickSlot = OnOpenTargetList;
            // Both target and material confirmation lead to OnSelectOk, which returns the step to
            // Wait_None.
            uiLimitBreakScene.onMaterialClickSlot = OnOpenMaterialList;
            uiLimitBreakScene.onClickCard = OnClickCard;
            uiLimitBreakScene.onClickBreakOK = OnClickBreakOK;

            //@note Target, Limit Method
            uiLimitBreakScene.onResetTarget = OnResetTarget;
            uiLimitBreakScene.onSelectOkTarget = OnSelectOk;
            
            //@note Material, Limit Method
            uiLimitBreakScene.onResetMarterial = OnResetMaterial;
            uiLimitBreakScene.onSelectOkMaterial = OnSelectOk;
            
            //@note Event Item
            uiLimitBreakScene.onClickItem = OnClickItem;
        }
    }

    /// <summary>
    /// Exit this instance.
    /// </summary>
    public override void Exit()
    {
        if (null != uiLimitBreakScene)
        {            
            // The reference is dropped before the UI is deactivated; Apply checks it for null, so
            // it does nothing after Exit.
            uiLimitBreakScene = null;
            sceneUI.InactivePlayerLimitBreakUI();
        }

        base.Exit();
    }

    /// <summary>
    /// Raises the back event.
    /// </summary>
    public override bool OnBack()
    {
        // Always returns false for a back request.
        return false;
    }

    /// <summary>
    /// Adjust this instance.
    /// </summary>
    public override void Adjust()
    {        
        uiLimitBreakScene.Adjust(setInfo);
    }

    public void Apply()
    {
        if (null != uiLimitBreakScene)
        {            
            uiLimitBreakScene.Apply(setInfo);
        }                
    }

    /// <summary>
    /// Refresh this instance.        
    /// </summary>
    public void Refresh(bool bReset)
    {
        // Set Info
        if (bReset)
        {
            // A reset clears the target and returns to the first step before the redraw.
            setInfo.ResetTargetBase();
            setInfo.SetStepType(TeamManage.Limit.SetInfo.StepType.Wait_None);
        }

        uiLimitBreakScene.Apply(setInfo);
    }

    void OnOpenTargetList()
    {
        uiLimitBreakScene.OnOpenTargetList(setInfo);
    }

    void OnOpenMaterialList()
    {
        uiLimitBreakScene.OnOpenMaterialList(setInfo);
    }

    /// <summary>
    /// 카드 목록 클릭.
    /// </summary>
    void OnClickCard(PlayerBase player)
    {   // 돌파할 슬롯 셋팅.
        // The step decides the meaning of a click: in the target step it picks the player to
        // break, otherwise it adds or toggles a material.
        if (setInfo.isStepTarget)
        {
            OnClickTarget(player);
        }
        else
        {
            OnClickMaterial(player);
        }
    }

    void OnClickTarget(PlayerBase player)
    {
        // A player can become the target only if LimitBreakPerTBL has a row for its kind, enchant
        // and break value with isBreak above 0; otherwise a message is shown.
        var breakValue = LimitBreakPerTBL.GetData(player.cardKind, player.playerEnchant, player.breakValue);
        if (breakValue != null && 0 < breakValue.isBreak)
        {
            setInfo.SetCard(player);
            uiLimitBreakScene.Apply(this.setInfo);

            if (setInfo.isTarget)
            {
                // Once a target is set, the price for its current enchant and break value is
                // requested; Apply_NextPlayerPrice stores a price into setInfo and redraws.
                sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(setInfo.targetBase.playerID, (byte)setInfo.targetBase.playerEnchant, setInfo.targetBase.breakValue, 1);
            }

            uiLimitBreakScene.Apply(setInfo);
        }
        else
        {
            MessageUI.Active(973019, -1.0f, true, false, null);
        }
    }

    void OnClickMaterial(PlayerBase player)
    {
        // A locked card is not added here; the player is asked to confirm unlocking instead.
        if (UnLockMaterial(player) == true)
            return;

        setInfo.SetCard(player);
        uiLimitBreakScene.Apply(setInfo);
    }

    void OnResetTarget()
    {
        setInfo.ResetTargetBase();
        setInfo.SetStepType(TeamManage.Limit.SetInfo.StepType.Wait_None);
        uiLimitBreakScene.Apply(this.setInfo);
        // The UI is reset after the redraw so the cleared target is also reflected in its slots.
        uiLimitBreakScene.Reset();
    }

    void OnSelectOk()
    {
        setInfo.SetStepType(TeamManage.Limit.SetInfo.StepType.Wait_None);
        uiLimitBreakScene.Apply(this.setInfo);
    }

    void OnResetMaterial()
    {
        setInfo.ResetMaterialBase();
        setInfo.SetStepType(TeamManage.Limit.SetInfo.StepType.Wait_None);
        uiLimitBreakScene.Apply(this.setInfo);
        // Both lists are closed after the materials are cleared.
        uiLimitBreakScene.OnClosePlayerList();
        uiLimitBreakScene.OnCloseMaterialList();
    }

    public void Apply_NextPlayerPrice(long price)
    {
        setInfo.SetTargetNextPrice(price);
        uiLimitBreakScene.Apply(this.setInfo);
    }

    // scene changed
    public void OnClickBreakOK()
    {   
        // 재료 카드 ID 리스트
        List<int> materialBaseIDs = new List<int>();

        // Collects the uniqueIDs of the chosen materials; the request is sent only when at least
        // one exists.
        foreach (PlayerBase pBase in setInfo.selMaterialBases)
        {
            materialBaseIDs.Add(pBase.uniqueID);
        }

        if (setInfo.selMaterialBases != null && materialBaseIDs.Count > 0) 
        {
            // Sends the target, the item inventory ID, the rate-item flag and the material IDs in
            // one request.
            sceneProtocol.OnSend_R_TEAMCARD_LIMITBREAK(setInfo.targetUniqueID, setInfo.itemInveID, setInfo.itPersentItem, materialBaseIDs);
        }
    }

    public void OnClickItem()
    {
        // The rate item needs a target and at least one item in stack; each failing check shows
        // its own message and leaves the info unchanged.
        if (!setInfo.isTarget)
        {   // 선수가 없을 시
            MessageUI.Active(973014, 3.0f, true, false, null);
            return;
        }

        if (setInfo.itemData == null || setInfo.itemData.nStackCount <= 0)
        {
            MessageUI.Active(973015, -1.0f, true, false, null);
            return; 
        }

        // Each valid click flips the rate item on or off.
        if (!setInfo.isPersentItem)
        {
            setInfo.SetItem(true);
        }
        else
        {   
            setInfo.SetItem(false);
        }

        uiLimitBreakScene.Apply(setInfo);
    }

    bool UnLockMaterial(PlayerBase player)
    {
        if (player.isLock == true)
        {
            // Stored so the message box callback knows which card to unlock.
            setInfo.unLockUID = player.uniqueID;
            MessageBoxUI.Open(MsgType.OkCancel, UnLockPlayer, NotiType.Question, 880375, 925527, 0, 0);    // '선수 잠김' '재료로 사용하면 잠금이 해제됩니다. 사용하시겠습니까?'
            return true;
        }

        return false;
    }

    void UnLockPlayer(MsgID id)
    {
        // Only Ok sends the unlock request; the card is not added as a material here, so a later
        // click can select it.
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_TEAMCARD_LOCK(setInfo.unLockUID, false);
        }
    }
}
