/*
 * Renders one step row of the step mission, using the shared progress in AchievementManager's
 * stepMission. Apply stores the step index and its StepReward info. ApplyMission then styles the
 * row as the current receivable step, an earlier received step or a later locked step. ApplyReward
 * computes the before and after state for this step and hands it to each matching reward sub-view.
 * For the current step, an unexpired nextTime starts a one-second chain that updates the timer and
 * calls onMissionInfo when it expires.
 */
using UnityEngine;
using System;
using System.Collections;


public class StepMissionItemUI : MonoBehaviour
{

    //============================================================================
    // Serialize - value
    //============================================================================
    public dgOnUIEventArg1 onClickMission = null;
    /// <summary>
    /// Called once nextTime has expired, so the owner can rebuild the rows.
    /// </summary>
    public dgOnUIEvent onMissionInfo = null;

    [SerializeField]
    private UISprite    sprite_BG           = null; 
    [SerializeField]
    private UISprite    sprite_Bar          = null; 
    [SerializeField]
    private UISprite    sprite_BG_Eff       = null; 
    [SerializeField]
    private UISprite    sprite_Grade        = null; 
    [SerializeField]
    private UISprite    sprite_Grade_Eff    = null; 
    [SerializeField]
    private UISprite    sprite_EnchantMark  = null; 
    
    // 완료
    [SerializeField]
    private UILabel     label_complete      = null; 
    // STEP
    [SerializeField]
    private UILabel     label_Step          = null; 
    // - 0. 이름 -
    [SerializeField]
    private UILabel     label_StepName      = null;
    // 0/1
    [SerializeField]
    private UILabel     label_Title         = null;
    // 21.07.15 AM 9:30에 보상 획득 가능
    [SerializeField]
    private UILabel     label_Timer         = null;

    [SerializeField]
    private UISprite sprite_Lock = null;
    [SerializeField]
    private UISprite sprite_Cover = null;
    [SerializeField]
    private GameObject go_Complete = null;
    [SerializeField]
    private GameObject go_EnableReward = null;

    /// <summary>
    /// Each reward type has a plain view and an "Item" view, and isItemReward chooses between them.
    /// </summary>
    [SerializeField]
    private StepMissionRewardLevelUI uiLevelUp = null;
    [SerializeField]
    private StepMissionRewardLevelUI uiLevelUpItem = null;
    [SerializeField]
    private StepMissionRewardEquipUI uiEquipGive = null;
    [SerializeField]
    private StepMissionRewardEquipUI uiEquipGiveItem = null;
    [SerializeField]
    private StepMissionRewardEquipUI uiEquipUp = null;
    [SerializeField]
    private StepMissionRewardEquipUI uiEquipUpItem = null;
    [SerializeField]
    private StepMissionRewardEnchantUI uiEnchantUp = null;
    [SerializeField]
    private StepMissionRewardEnchantUI uiEnchantUpItem = null;

    private StepMissionDate.StepReward cInfo;
    /// <summary>
    /// Once true, it stays true for this component, and ApplyMission keeps go_Complete active after
    /// that.
    /// </summary>
    private bool bComplete = false;
    StepMissionInfo stepMissionMgr
    {
        get
        {
            // Read on every access, so the rows always use the live step mission state.
            return Singleton<AchievementManager>.Inst.stepMission;
        }
    }

    /// <summary>
    /// Zero-based; the step label shows currentIndex + 1.
    /// </summary>
    private int currentIndex = 0;
    //============================================================================
    //============================================================================

    public void Apply(int idx, StepMissionDate.StepReward info)
    {
        currentIndex = idx;
        cInfo = info;
        // Both calls read currentIndex and cInfo, so these must be set first.
        ApplyMission();
        ApplyReward();
    }

    public void ApplyReward()
    {

        // These defaults are what the views receive for anything CalcReward does not overwrite.
        byte curLevel = 1;
        int curLevelupRate = 1;
        EquipBase curEquipBase = null;

        byte nextLevel = 1;
        int nextLevelupRate = 1;
        EquipBase nextEquipBase = null;

        PlayerEquipData equipData = null;

        // Without a player row, isPitcher stays false and equipData stays null.
        PlayerData playerData = PlayerTBL.GetData(stepMissionMgr.playerID);

        bool isPitcher = false;
        if (playerData != null)
        {
            isPitcher = playerData.IsPitcher();

            // The equipment item depends on whether the player is a pitcher.
            ItemTBLData itemData =  ItemTBL.GetData(cInfo.GetEquipItemID(playerData.IsPitcher()));
            if (itemData != null)
            {
                equipData = EquipListTBL.GetData(itemData.itemEffectValue);
            }
        }

        // The state at this step and at the next step are computed so the views can show before
        // and after. 99 is passed in place of an equip slot when no equip row was found.
        stepMissionMgr.CalcReward(currentIndex, isPitcher, equipData != null ? equipData.GetEquipSlot() : 99, ref curLevel, ref curLevelupRate, ref curEquipBase);
        stepMissionMgr.CalcReward(currentIndex+1, isPitcher, equipData != null ? equipData.GetEquipSlot() : 99, ref nextLevel, ref nextLevelupRate, ref nextEquipBase);

        if (cInfo.isEnchantReward && playerData != null)
        {
            // This looks up the player data again; the row is only built when the lookup above
            // found it.
            PlayerData data = PlayerTBL.GetData(stepMissionMgr.playerID);

            int curLevelupExpValue = 0;
            int nextLevelupExpValue = 0;

            // A missing exp row leaves 0 exp for that card.
            ManageLevelupExpData curData = ManageLevelupExpTBL.GetData(data.kind, curLevelupRate, 0);
            ManageLevelupExpData nextData = ManageLevelupExpTBL.GetData(data.kind, nextLevelupRate, 0);

            if (curData != null)
                curLevelupExpValue = curData.levelupTotalExp;

            if (nextData != null)
                nextLevelupExpValue = nextData.levelupTotalExp;

            PlayerBase curPCInfo = PlayerFactory.BuildNewCard(stepMissionMgr.playerID, curLevel, 0, curLevelupExpValue);
            PlayerBase nextPCInfo = PlayerFactory.BuildNewCard(stepMissionMgr.playerID, nextLevel, 0, nextLevelupExpValue);

            if (cInfo.isItemReward)
                uiEnchantUpItem.ApplyPlayer(curPCInfo, nextPCInfo, cInfo.nRewardItemUID, cInfo.nRewardItemCount);
            else
                uiEnchantUp.ApplyPlayer(curPCInfo, nextPCInfo, cInfo.nRewardItemUID, cInfo.nRewardItemCount);
        }
        // The reward flags are checked independently, so one step can fill the enchant, level and
        // equipment views together.
        if (cInfo.isLevelReward)
        {
            if (cInfo.isItemReward)
                uiLevelUpItem.ApplyLevel(curLevelupRate, nextLevelupRate, cInfo.nRewardItemUID, cInfo.nRewardItemCount);
            else
                uiLevelUp.ApplyLevel(curLevelupRate , nextLevelupRate, cInfo.nRewardItemUID, cInfo.nRewardItemCount);
        }

        if (cInfo.isEquipReward)
        {
            if (cInfo.isItemReward)
            {
                // With no current equipment the "give" view is used; otherwise the "up" view is
                // used.
                if (curEquipBase == null)
                {
                    uiEquipGiveItem.ApplyEquip(curEquipBase, nextEquipBase, cInfo.nRewardItemUID, cInfo.nRewardItemCount);
                }
                else
                {
                    uiEquipUpItem.ApplyEquip(curEquipBase, nextEquipBase, cInfo.nRewardItemUID, cInfo.nRewardItemCount);
                }
            }
            else
            {
                if (curEquipBase == null)
                {
                    uiEquipGive.ApplyEquip(curEquipBase,  nextEquipBase, cInfo.nRewardItemUID, cInfo.nRewardItemCount);
                }
                else
                {
                    uiEquipUp.ApplyEquip(curEquipBase, nextEquipBase, cInfo.nRewardItemUID, cInfo.nRewardItemCount);
                }
            }
        }
        
    }
    /// <summary>
    /// 목표 표기
    /// </summary>
    public void ApplyMission()
    {
        //"1/1" 해야 할 순서/최대 단계
        // TBL 수정X UI Text에서 수정


        UIUtil.SetLabel(label_Step, (currentIndex+1).ToString(), null);
        // "STEP"
        UIUtil.SetLabel(label_StepName, 938043, null);
        // "완료"
        UIUtil.SetLabel(label_complete, 938042, null);
        // "-0. ItemName -\n 0/1" [아이템 이름 / 목표 진행도 / 최대 목표 ]
        UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(938044, Manage.Utility.GetString(cInfo.nameID) , Mathf.Min(cInfo.nClearCount, cInfo.nClearCount - (cInfo.nSumClearCount - stepMissionMgr.currentAchievementCount)), cInfo.nClearCount), null);

        // Progress in label_Title is the cumulative count minus the steps before this one, capped
        // at nClearCount. With nClearCount 5, nSumClearCount 12 and a count of 10, it shows 3 of
        // 5. Every state widget is reset here before the branches below, so a reused row keeps no
        // earlier state.
        UIUtil.SetActive(sprite_BG_Eff, false);
        UIUtil.SetActive(sprite_Bar, true);
        UIUtil.SetActive(sprite_Grade_Eff, false);
        UIUtil.SetActive(go_EnableReward, false);
        UIUtil.SetActive(sprite_Lock, false);
        UIUtil.SetActive(label_Timer, false);

        // Only an earlier Apply can have set bComplete.
        UIUtil.SetActive(go_Complete, bComplete);
        UIUtil.SetActive(sprite_EnchantMark, cInfo.isEnchantReward);

        // 현재 획득한 탭이라면
        if (stepMissionMgr.currentRecvIndex == currentIndex)
        {
            // 만약 달성을 했다면,
            if (cInfo.nSumClearCount <= stepMissionMgr.currentAchievementCount)
            {
                // nSumClearCount is cumulative, so the step is achieved once the total count
                // reaches it.
                UIUtil.SetSprite(sprite_BG, "STEP_MISSION_BG_002");
                UIUtil.SetActive(sprite_Bar, false);
                UIUtil.SetActive(go_EnableReward, true);
            }
            else
            {
                if (cInfo.isEnchantReward)
                {
                    // Enchant steps use their own bar sprite while still in progress.
                    UIUtil.SetSprite(sprite_Bar, "STEP_MISSION_BG_010");
                }
                else
                {
                    UIUtil.SetSprite(sprite_Bar, "STEP_MISSION_BG_009");
                }
            }

            // 각인 완료에 대한 등급 설정
            UIUtil.SetSprite(sprite_Grade, "STEP_MISSION_ICON_003");

            // 테두리 반짝반짝
            UIUtil.SetActive(sprite_BG_Eff, (cInfo.nSumClearCount <= stepMissionMgr.currentAchievementCount));
            // 글씨 반짝
            UIUtil.SetActive(sprite_Grade_Eff, (cInfo.nSumClearCount <= stepMissionMgr.currentAchievementCount));

            // 아직 스텝 미션이 종료되지 않고, 
            UIUtil.SetActive(sprite_Lock, !stepMissionMgr.nextTime.isExpire || !stepMissionMgr.isStarted);
            UIUtil.SetActive(sprite_Cover, !stepMissionMgr.nextTime.isExpire || !stepMissionMgr.isStarted);
            // Locked while nextTime is still running or the mission has not started, and the title
            // and timer text depend on which of these holds.
            if (!stepMissionMgr.nextTime.isExpire || !stepMissionMgr.isStarted)
            {
                // 종료되지 않으면,
                UIUtil.SetActive(sprite_Lock, true);
                UIUtil.SetActive(sprite_Cover, true);
                
                UIUtil.SetActive(label_Timer, true);
                // A started mission shows the countdown; one that has not started shows an empty
                // timer.
                if (stepMissionMgr.isStarted)
                {
                    // "보상 획득 가능"
                    UIUtil.SetLabel(label_Title, 938045, null);
                    // 시간 갱신
                    UIUtil.SetLabel(label_Timer, Manage.Utility.ToExpireTimerStringStyle2(ref stepMissionMgr.nextTime), null);
                }
                else
                {
                    // "다음 단계 이전"
                    UIUtil.SetLabel(label_Title, 938046, null);
                    UIUtil.SetLabel(label_Timer, string.Empty, null);
                }
            }

            // 시간 갱신 시작
            if (!stepMissionMgr.nextTime.isExpire)
            {
                // 타이머가 끝나지 않은 상황이면
                StopAllCoroutines();
                // Stopping earlier coroutines first leaves a single timer chain running for this
                // row.
                UpdateOneSec();
            }
        }
        // 이미 보상 획득한 탭이라면
        else
        {
            // Steps before the receivable index count as already received.
            if (stepMissionMgr.currentRecvIndex > currentIndex)
            {
                if (cInfo.isEnchantReward)
                {
                    UIUtil.SetSprite(sprite_Bar, "STEP_MISSION_BG_010");
                }
                else
                {
                    UIUtil.SetSprite(sprite_Bar, "STEP_MISSION_BG_008");
                }
                UIUtil.SetSprite(sprite_BG, "STEP_MISSION_BG_007");
                UIUtil.SetSprite(sprite_Grade, "STEP_MISSION_ICON_002");
                // The completion mark is turned on once and remembered in bComplete.
                if (!bComplete)
                {
                    UIUtil.SetActive(go_Complete, true);
                    bComplete = true;
                }
            }
            // Later steps are locked and get the same title as a step that has not started.
            if (stepMissionMgr.currentRecvIndex < currentIndex)
            {
                if (cInfo.isEnchantReward)
                {
                    UIUtil.SetSprite(sprite_Bar, "STEP_MISSION_BG_010");
                }
                else
                {
                    UIUtil.SetSprite(sprite_Bar, "STEP_MISSION_BG_009");
                }
                UIUtil.SetSprite(sprite_Grade, "STEP_MISSION_ICON_003");
                UIUtil.SetActive(sprite_Lock, true);
                UIUtil.SetLabel(label_Title, 938046, null);
            }

            // Every row that is not the current receivable step is covered.
            UIUtil.SetActive(sprite_Cover, true);
        }

        
    }

    //============================================================================
    public void OnClick_Mission()
    {
        // The sound plays even when the click is then ignored.
        AppSound.PlayUISound(UIEffectSound.Ok);

        // 달성이 완료된 Index 가 아니면 exit
        if (stepMissionMgr.currentRecvIndex != currentIndex)
            return;

        // Only the current receivable step reaches this point.
        if (onClickMission != null)
            onClickMission(currentIndex);

    }


    //============================
    // utility - method
    //============================

    /// <summary>
    /// 1초마다 실행하는 카운터
    /// </summary>
    private IEnumerator doUpdateTimer(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);
        // Waits one second and then runs the next tick.
        UpdateOneSec();
    }

    /// <summary>
    /// This reschedules itself every second until nextTime expires. Each Apply on the current step
    /// stops any earlier chain before starting a new one.
    /// </summary>
    private void UpdateOneSec()
    {
        // 기간 만료 시, 다시 UI 갱신
        if( stepMissionMgr.nextTime.isExpire)
        {
            // The chain ends here without scheduling again, leaving the refresh to the owner.
            if( onMissionInfo != null )
                onMissionInfo();
            return;
        }

        // nextTime is passed by ref to the formatter.
        UIUtil.SetLabel(label_Timer, Manage.Utility.ToExpireTimerStringStyle2(ref stepMissionMgr.nextTime), null);

        // Schedules the next tick for one second from now.
        StartCoroutine(doUpdateTimer(1));
    }
    
}
