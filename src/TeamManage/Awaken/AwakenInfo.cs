/*
 * Holds the state of one awaken attempt and its costs. SetInfo tracks the target card, the
 * material card, the protect flag and the current list step. Each change to the target or material
 * reruns AwakenCostInfo.Set, which looks up the awaken cost from the target's kind and enchant
 * plus the material's kind, and the protect cost from the target's kind and price. Reading
 * lstTartget or lstMaterial builds a new filtered list from the CardManager singleton and moves
 * the step, so these property reads change state.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

namespace TeamManage.Awaken
{
    //=====================================================================
    //
    //   AwakenCostInfo
    //
    //=====================================================================
    public class AwakenCostInfo
    {
        public AwakenCostInfo()
        {}

        public AwakenPerData       perData      { get; private set; }
        public AwakenProtectData   protectData  { get; private set; }

        /// <summary>
        /// Each getter returns 0 when its data is null, so the sums below stay defined. For
        /// example, 100 awaken gold with no protect data gives totalGlodCost 100.
        /// </summary>
        public long awakenGoldCost  { get { return ( perData != null ) ? perData.glodCost : 0; } }
        public long awakenCashCost  { get { return ( perData != null ) ? perData.cashCost : 0; } }
        public long protectGlodCost { get { return ( protectData != null ) ? protectData.glodCost : 0; } }
        public long protectCashCost { get { return ( protectData != null ) ? protectData.cashCost : 0; } }

        public long totalGlodCost   { get { return ( awakenGoldCost + protectGlodCost ); } }
        public long totalCashCost   { get { return ( awakenCashCost + protectCashCost ); } }

        public void Set(PlayerBase target, PlayerBase material)
        {
            // Reset runs first, so a lookup skipped for a missing card leaves null instead of the
            // previous card's data.
            this.Reset();
            this.SetAwakenCost(target, material);
            this.SetProtectCost(target);
        }

        private void SetAwakenCost(PlayerBase target, PlayerBase material)
        {
            // The awaken cost needs both cards; the protect cost below needs only the target.
            if (target != null && material != null)
            { perData = ManageAwakenPerTBL.GetData(target.cardKind, target.playerEnchant, material.cardKind); }
        }

        private void SetProtectCost(PlayerBase target)
        {
            if (target != null)
            { protectData = ManageAwakenProtectTBL.GetData(target.cardKind, target.price); }
        }

        public void Reset()
        {
            perData = null;
            protectData = null;
        }
    }


    //=====================================================================
    //
    //   SetInfo
    //
    //=====================================================================
    public class SetInfo
    {
        public SetInfo() 
        {
            costInfo    = new AwakenCostInfo();
            // The enchant limits are read once per SetInfo instance.
            limitMin    = (int)ManageDefineTBL.GetData(ManageDefineType.AWAKEN_ENCHANT_BACE_MIN);
            limitMax    = (int)ManageDefineTBL.GetData(ManageDefineType.AWAKEN_ENCHANT_BACE_MAX);
        }

        public PlayerBase   targetBase       { get; private set; }
        /// <summary>
        /// While no target is set, these derived getters return 0 or false.
        /// </summary>
        public int          targetUniqueID   { get { return ( targetBase != null ) ? targetBase.uniqueID : 0; } }
        public int          targetEnchant    { get { return ( targetBase != null ) ? targetBase.playerEnchant : 0; } }
        public long         targetCurrPrice  { get { return ( targetBase != null ) ? targetBase.price : 0; } }
        /// <summary>
        /// Set only through SetTargetNextPrice. Changing or clearing the target leaves it
        /// unchanged.
        /// </summary>
        public long         targetNextPrice  { get; private set; }   // 강화된 다음가격
        public bool         isTarget         { get { return ( targetBase != null ) ? true : false; } }

        public PlayerBase   materialBase     { get; private set; }
        public int          materialUniqueID { get { return ( materialBase != null ) ? materialBase.uniqueID : 0; } }
        public bool         isMaterial       { get { return ( materialBase != null ) ? true : false; } }

        /// <summary>
        /// These getters have side effects: each read rebuilds the list and sets stepType, and
        /// lstMaterial also recomputes the costs.
        /// </summary>
        public List<PlayerBase> lstTartget   { get { return GetTargetBaseList(); } }
        public List<PlayerBase> lstMaterial  { get { return GetMaterialBaseList(); } }
        
        public bool         isProtect        { get; private set; }
        /// <summary>
        /// The protect flag as 1 or 0.
        /// </summary>
        public byte         btProtect        { get { return ( isProtect == true ) ? (byte)1 : (byte)0; } }

        public StepType     stepType         { get; private set; }
        public bool         isStepTarget     { get { return ( stepType == StepType.Select_Target ); } }

        public CardManager  cardMgr          { get { return ( Singleton<CardManager>.Inst ); } }

        public int          limitMin         { get; private set; }
        public int          limitMax         { get; private set; }

        //-------------------------------------------------------------
        //  비용관련
        //-------------------------------------------------------------
        public AwakenCostInfo   costInfo         { get; private set; }
        public AwakenPerData    perData          { get { return costInfo != null ? costInfo.perData : null; } }
        public AwakenProtectData
                                protectData      { get { return costInfo != null ? costInfo.protectData : null; } }

        /// <summary>
        /// Success value from the awaken data for the target's current enchant, or 0 when there is
        /// no data.
        /// </summary>
        public double           awakenProbability
                                 { get { return ( perData != null ) ? perData.GetPerValue(targetEnchant) : 0; } }
        public long             awakenGoldCost { get { return ( perData != null ) ? perData.glodCost : 0; } }
        public long             awakenCashCost { get { return ( perData != null ) ? perData.cashCost : 0; } }
        public long             protectGlodCost { get { return ( protectData != null ) ? protectData.glodCost : 0; } }
        public long             protectCashCost { get { return ( protectData != null ) ? protectData.cashCost : 0; } }

        //-------------------------------------------------------------
        //  최종비용
        //-------------------------------------------------------------
        public long             resultGlodCost { get { return ( isProtect == true ) ? awakenGoldCost + protectGlodCost
                                                                                   : awakenGoldCost; } }
        public long             resultCashCost { get { return ( isProtect == true ) ? awakenCashCost + protectCashCost
                                                                                   : awakenCashCost; } }

        //-------------------------------------------------------------
        //-------------------------------------------------------------
        public void SetTargetBase(PlayerBase player)
        {
            // Choosing the same card again (same uniqueID) clears the target instead of setting
            // it.
            if (isTarget == true && IsEqurls(targetBase, player))
            {
                ResetTargetBase();
                return;
            }

            // costInfo.Set first runs with the old material. ResetMaterialBase then reruns it
            // without a material, so the final costs have no awaken data. SetProtect turns
            // protection off for the new target.
            this.targetBase = player;
            costInfo.Set(targetBase, materialBase);
            this.ResetMaterialBase();
            SetProtect(false);
        }

        public void ResetTargetBase()
        {
            // Clears the target, the protection and the material. With no target, both cost
            // lookups are skipped.
            this.targetBase = null;
            this.isProtect = false;

            costInfo.Set(targetBase, materialBase);
            this.ResetMaterialBase();
        }

        public void SetMaterialBase(PlayerBase player)
        {
            // Choosing the same material again clears it.
            if (isMaterial == true && IsEqurls(materialBase, player))
            {
                this.ResetMaterialBase();
                return;
            }

            this.materialBase = player;

            costInfo.Set(targetBase, materialBase);
        }

        public void ResetMaterialBase()
        {
            this.materialBase = null;

            costInfo.Set(targetBase, materialBase);
        }

        public void SetTargetNextPrice( long price )
        {
            targetNextPrice = price;
        }

        public void SetProtect(bool bActive)
        {
            isProtect = bActive;
        }

        private void GetTargetCost()
        {
        }

        public void Reset()
        {
        }

        //-------------------------------------------------------------
        //  대상자 리스트
        //-------------------------------------------------------------
        private List<PlayerBase> GetTargetBaseList()
        {
            // Marks target selection as the current step, which PlayerAwakenScene.OnClickCard
            // reads.
            stepType = StepType.Select_Target;

            List<PlayerBase> lstPlayers = new List<PlayerBase>();

            List<PlayerBase> lstSource = cardMgr.GetPlayers();
            if (null != lstSource && 0 < lstSource.Count)
            {
                foreach (PlayerBase player in lstSource)
                {
                    if (IsValidByTargetBase(player))
                    { lstPlayers.Add(player); }
                }
            }

            return lstPlayers;
        }

        private bool IsValidByTargetBase(PlayerBase player)
        {
            if (player == null)             return false;
            // Accepts limitMin <= enchant < limitMax. With limits of 5 and 8, enchants 5, 6 and 7
            // pass and 8 does not.
            if (player.playerEnchant < this.limitMin)  return false;
            if (this.limitMax <= player.playerEnchant) return false;

            return true;
        }

        //-------------------------------------------------------------
        //  재료 리스트
        //-------------------------------------------------------------
        private List<PlayerBase> GetMaterialBaseList()
        {
            stepType = StepType.Select_Material;

            // Recomputes the costs from the current pair before listing.
            costInfo.Set(targetBase, materialBase);

            List<PlayerBase> lstPlayers = new List<PlayerBase>();

            // Materials come from GetNonRosterPlayers, while targets come from GetPlayers.
            List<PlayerBase> lstSource = cardMgr.GetNonRosterPlayers();
            if (null != lstSource && 0 < lstSource.Count)
            {
                foreach (PlayerBase player in lstSource)
                {
                    if (IsValidByMaterialBase(player))
                    { lstPlayers.Add(player); }
                }
            }

            return lstPlayers;
        }

        private bool IsValidByMaterialBase(PlayerBase player)
        {
            // No material is offered without a target. The target itself, locked cards, cards in
            // training and cards below limitMin are excluded; materials have no upper enchant
            // limit.
            if (targetBase == null)        return false;
            if (IsEqurls(targetBase, player)) return false;
            if (player.isLock)              return false;
            if (player.isTraining)          return false;
            if (player.playerEnchant < this.limitMin) return false;
            return true;
        }

        public bool IsEqurls(PlayerBase dest, PlayerBase src)
        { 
            // Cards are equal when their uniqueID matches. A null on either side counts as
            // different.
            if (dest != null && src != null 
                && dest.uniqueID == src.uniqueID ) 
                return true;

            return false;
        }
    }
}
