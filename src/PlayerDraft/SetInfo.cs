/*
  드래프트 데이터
*/

using System.Collections.Generic;


namespace PlayerDraft
{
    /// <summary>
    /// 기본정보
    /// </summary>
    public class SetInfo
    {
        /// <summary>
        /// The constructor reads the basic and premium nomination item IDs once from
        /// DraftDefineTBL. useItemID is set only by SetSearch, so isUseBasic, isUsePremium and
        /// IsBlind depend on SetSearch having been called first.
        /// </summary>
        public SetInfo()
        {
            basicItemID = DraftDefineTBL.GetData(DraftDefineDataType.NominationBasicItemID);
            premiumItemID = DraftDefineTBL.GetData(DraftDefineDataType.NominationPremiumItemID);
        }

        /// <summary>
        /// The manager is fetched from the singleton on every access and is not cached. The same
        /// holds for the ItemData properties below, which run a fresh lookup on each read.
        /// </summary>
        public ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

        public int basicItemID { get; private set; }
        /// <summary>
        /// The TBLData properties read the static item table. The ItemData properties ask
        /// ItemManager for the player's own copy of the item. Both are evaluated again on every
        /// get.
        /// </summary>
        public ItemTBLData basicTBLData { get { return ItemTBL.GetData(basicItemID); } }
        public ItemData basicItemData { get { return itemMgr.GetItemByItemID(basicItemID); } }
        public int premiumItemID { get; private set; }
        public ItemTBLData premiumTBLData { get { return ItemTBL.GetData(premiumItemID); } }
        public ItemData premiumItemData { get { return itemMgr.GetItemByItemID(premiumItemID); } }
        public int useItemID { get; private set; }
        public ItemData useItemData { get { return itemMgr.GetItemByItemID(useItemID); } }

        /// <summary>
        /// Each flag compares useItemID with one of the constructor's IDs. Both flags are false
        /// when useItemID matches neither item.
        /// </summary>
        public bool isUseBasic { get { return (useItemID == basicItemID) ? true : false; } }
        public bool isUsePremium { get { return (useItemID == premiumItemID) ? true : false; } }



        /// <summary>
        /// Most properties below pass straight through to the PlayerDraftManager singleton. SetInfo
        /// itself holds only the item IDs and the selected search player.
        /// </summary>
        public PlayerDraftManager draftMgr { get { return Singleton<PlayerDraftManager>.Inst; } }

        /// <summary> 드래프트 번호. </summary>
        public int draftNo { get { return draftMgr.draftNo; } }

        /// <summary> 드래프트 타입. </summary>
        public int draftType { get { return draftMgr.draftType; } }

        /// <summary> 드래프트 진행 모드. </summary>
        public DraftModeType modeType { get { return draftMgr.modeType; } }

        /// <summary> 드래프트 선수 리스트. </summary>
        public PlayerDraftBaseList lstDrafts { get { return draftMgr.lstDrafts; } }

        /// <summary> 최대 지명 여부. </summary>
        public bool isMaxDraft { get { return draftMgr.isMaxPick; } }

        /// <summary> 드래프트 검색 리스트. </summary>
        public PlayerDraftResultInfo searchInfo { get { return draftMgr.searchInfo; } }
        /// <summary>
        /// This is assigned only through SetSelectSearchPlayer and may be null.
        /// </summary>
        public SearchPlayerInfo selSearchPlayer { get; private set; }
        /// <summary>
        /// A selection counts only when it is non-null and isValid. selPlayerBase returns null in
        /// every other case, so callers check isSelSearchPlayer before using its playerID.
        /// </summary>
        public bool isSelSearchPlayer { get { return (null != selSearchPlayer && selSearchPlayer.isValid) ? true : false; } }
        public PlayerBase selPlayerBase { get { return (null != selSearchPlayer && selSearchPlayer.isValid) ? selSearchPlayer.player : null; } }


        /// <summary>
        /// 결과 정보.
        /// </summary>
        public PlayerDraftResultInfo resultInfo { get { return draftMgr.resultInfo; } }

        /// <summary>
        /// 토큰 정보.
        /// </summary>
        public PlayerDraftTokenInfo tokenInfo { get { return draftMgr.tokenInfo; } }

        /// <summary>
        /// 이전 슬롯 번호.
        /// </summary>
        public int prevPickSlotNo { get { return draftMgr.prevPickSlotNo; } }

        /// <summary>
        /// 현재 슬롯 번호.
        /// </summary>
        public int nextPickSlotNo { get { return draftMgr.pickSlotNo; } }

        /// <summary>
        /// 잠금.
        /// </summary>
        public bool isPickSlotLock { get { return draftMgr.isPickSlotLock; } }

        /// <summary>
        /// 진행 단계.
        /// </summary>
        public bool isProgressMode { get { return draftMgr.isProgressMode; } }

        /// <summary>
        /// 결과 단계.
        /// </summary>
        public bool isResultMode { get { return draftMgr.isResultMode; } }

        /// <summary>
        /// 초기화 기능 가능.
        /// </summary>
        public bool isResetMode { get { return draftMgr.isResetMode; } }

        /// <summary>
        /// 초기화 시간 정보.
        /// </summary>
        public ExpireTimer resetExpireTime { get { return draftMgr.beginTime; } }


        /// <summary>
        /// This choice of item decides which per-item blind list IsBlind consults, and which icon
        /// and label DraftInfoUI shows.
        /// </summary>
        public void SetSearch(int itemID)
        {
            this.useItemID = itemID;
        }

        /// <summary>
        /// This empties the manager's shared search result and drops the selection, so the next
        /// Refresh shows an empty list and no selected player.
        /// </summary>
        public void ClearSearchInfo()
        {
            searchInfo.Clear();

            SetSelectSearchPlayer(null);
        }

        /// <summary>
        /// The selection becomes whatever searchInfo.Find returns for that ID.
        /// </summary>
        public void SetSelectSearchPlayer(int playerID)
        {
            SetSelectSearchPlayer(searchInfo.Find(playerID));
        }

        public void SetSelectSearchPlayer(SearchPlayerInfo selPlayer)
        {
            this.selSearchPlayer = selPlayer;
        }

        /// <summary>
        /// The three SetBlind methods append without checking for duplicates. SetBlindList clears
        /// the manager's lists before it refills them.
        /// </summary>
        public void SetBlindBasicKind(int kind)
        {
            draftMgr.lstBlindBasicKind.Add(kind);
        }

        public void SetBlindPremiumKind(int kind)
        {
            draftMgr.lstBlindPremiumKind.Add(kind);
        }

        public void SetBlindMaxKind(int kind)
        {
            draftMgr.lstBlindMaxKind.Add(kind);
        }

        /// <summary>
        /// The item ID picks either the basic or the premium blind list. An ID that matches neither
        /// leaves blindList null, and the result is false. For example, with premiumItemID passed
        /// and kind 3 only in lstBlindBasicKind, the result is false.
        /// </summary>
        public bool IsMaxNominationKindByItemID(int itemID, int kind)
        {
            List<int> blindList = null;
            if (itemID == basicItemID)
                blindList = draftMgr.lstBlindBasicKind;

            if (itemID == premiumItemID)
                blindList = draftMgr.lstBlindPremiumKind;

            if (blindList != null && 0 < blindList.Count)
            {
                foreach (int blindkind in blindList)
                {
                    if (kind == blindkind)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This is true only when the kind is in the manager's overall max-count list, whatever
        /// nomination item is in use.
        /// </summary>
        public bool IsMaxNominationKind(int kind)
        {
            if (draftMgr.lstBlindMaxKind != null && 0 < draftMgr.lstBlindMaxKind.Count)
            {
                foreach (int blindkind in draftMgr.lstBlindMaxKind)
                {
                    if (kind == blindkind)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The kind is blind if it is in the list for the item currently in use, or in the
        /// max-count list. For example, with the premium item in use, a kind listed only in the
        /// basic list is not blind, but the same kind in lstBlindMaxKind is.
        /// </summary>
        public bool IsBlind(int kind)
        {
            if (useItemID == basicItemID && draftMgr.lstBlindBasicKind != null && 0 < draftMgr.lstBlindBasicKind.Count)
            {
                foreach (int blindkind in draftMgr.lstBlindBasicKind)
                {
                    if (kind == blindkind)
                        return true;
                }
            }

            if (useItemID == premiumItemID && draftMgr.lstBlindPremiumKind != null && 0 < draftMgr.lstBlindPremiumKind.Count)
            {
                foreach (int blindkind in draftMgr.lstBlindPremiumKind)
                {
                    if (kind == blindkind)
                        return true;
                }
            }

            if (0 < draftMgr.lstBlindMaxKind.Count)
            {
                foreach (int blindkind in draftMgr.lstBlindMaxKind)
                {
                    if (kind == blindkind)
                        return true;
                }
            }

            return false;
        }
    }
}
