/*
 * Tracks one staff experience-up session: a target staff member, the chosen staff materials (up to
 * 8) and the chosen card packs held in a StaffExpupHelper (up to 4), plus sort, filter and mode
 * settings. SetStaffCard and SetCardPack change the selection by hand. SetAutoSelect and
 * SetAutoSelectByCardPack fill it greedily until the projected experience reaches the target's
 * maximum. Read-only properties turn the selection into projected experience, using the StaffExpup
 * period event multiplier and a table-defined share of each material's current experience.
 * Candidate lists are rebuilt from StaffManager and ItemManager on every property read.
 */
using System.Collections.Generic;

using Utility = Staff.Utility;


namespace Staff.Expup
{
    public class SetInfo
    {
        /// <summary>
        /// Construction runs Init, so selMaterialBases and cardPackHelper exist before any property
        /// reads them.
        /// </summary>
        public SetInfo()
        {
            Init();
        }

        #region -------------------- target 정보 --------------------

        /// <summary>
        /// Null while nothing is chosen; every target-derived property below then falls back to 0
        /// or false.
        /// </summary>
        public StaffBase targetBase { get; private set; }

        public int targetCurExp
        {
            get { return (targetBase != null) ? targetBase.currExp : 0; }
        }

        public int targetMaxExp
        {
            get { return (targetBase != null) ? targetBase.maxExp : 0; }
        }

        public bool isTargetMaxExp
        {
            get { return (targetBase != null) ? targetBase.isMaxExp : false; }
        }

        public float targetExpAmount
        {
            get { return (targetBase != null) ? targetBase.expAmount : 0f; }
        }

        public float targetExpPercent
        {
            get { return (targetBase != null) ? targetBase.expPercent : 0f; }
        }

        public bool isTarget
        {
            get { return (targetBase != null) ? true : false; }
        }

        #endregion


        #region -------------------- material 정보 --------------------

        /// <summary>
        /// Created empty by ResetMaterialBase during Init and never set back to null, so it is
        /// non-null once the constructor has run.
        /// </summary>
        public List<StaffBase> selMaterialBases { get; private set; }

        public int selMaterialCount
        {
            get { return (selMaterialBases != null) ? selMaterialBases.Count : 0; }
        }

        /// <summary>
        /// Recomputed on each read. The event multiplier is applied to each material separately and
        /// truncated, so this can differ from customExp, which multiplies the summed value: with no
        /// packs, two materials of 15 exp under a 1.5 event give 22 + 22 = 44 here but 45 there.
        /// </summary>
        public int materialExps
        {
            get { return GetMaterialExps(); }
        }

        /// <summary>
        /// Percent of the target's maximum: maxExp 1000 and materialExps 250 give 25.
        /// </summary>
        public float materialExpPercent
        {
            get { return ((float)materialExps / targetMaxExp) * 100; }
        }

        public bool isMaterialCountMax
        {
            get { return selMaxCount <= selMaterialCount; }
        }

        public bool isMaterial
        {
            get { return (0 < selMaterialCount) ? true : false; }
        }

        #endregion


        #region -------------------- cardPack 정보 --------------------

        /// <summary>
        /// Created in Init; its addExps and count feed the card pack properties below.
        /// </summary>
        public StaffExpupHelper cardPackHelper { get; private set; }

        public int cardPackExps
        {
            get { return cardPackHelper.addExps; }
        }

        public float cardPackExpPercent
        {
            // Unlike cardPackExps, this is scaled by the event multiplier before becoming a
            // percent: 400 pack exp, event 1.5 and maxExp 1200 give 50.
            get { return (float)(cardPackExps * eventAmount) / targetMaxExp * 100; }
        }

        public int cardPackCount
        {
            get { return cardPackHelper.count; }
        }

        public bool isCardPackCountMax
        {
            get { return selMaxCountCardPack <= cardPackHelper.count; }
        }

        public bool isCardPackMaterial
        {
            get { return (0 < cardPackHelper.count) ? true : false; }
        }

        #endregion


        #region -------------------- result 정보 --------------------

        public int resultExpMax
        {
            // Clamped to the maximum: current 700, max 1000 and customExp 500 give 1000, while
            // customExp 200 gives 900.
            get { return (targetMaxExp <= (targetCurExp + customExp)) ? targetMaxExp : (targetCurExp + customExp); }
        }

        public bool isResultExpMax
        {
            get { return (targetMaxExp <= (targetCurExp + customExp)) ? true : false; }
        }

        public float resultExpAmount
        {
            // Not clamped, so it can exceed 1: (700 + 500) / 1000 gives 1.2 and resultExpPercent
            // 120. Zero when there is no target.
            get { return (0 < targetMaxExp) ? (float)(targetCurExp + customExp) / targetMaxExp : 0f; }
        }

        public float resultExpPercent
        {
            get { return resultExpAmount * 100; }
        }

        #endregion


        /// <summary>
        /// Cap on selected staff materials, enforced by SetMaterialBase and SetAutoSelect.
        /// </summary>
        public int selMaxCount
        {
            get { return 8; }
        }

        /// <summary>
        /// Cap on distinct card pack items in cardPackHelper, checked in SetCardPack and
        /// SetAutoSelectByCardPack.
        /// </summary>
        public int selMaxCountCardPack
        {
            get { return 4; }
        }
        
        /// <summary>
        /// Same test as isTarget.
        /// </summary>
        public bool isSelectMode
        {
            get { return (targetBase != null) ? true : false; }
        }

        public ExpModeType modeType { get; private set; }

        public SortType sortType { get; private set; }

        public FilterType filterType { get; private set; }

        public SortTypeByCardPack sortTypeCardPack { get; private set; }

        /// <summary>
        /// Raised whenever the target is set or reset, but not on material or pack changes. Only
        /// ResetChangeFlag and Init clear it, so a caller can poll it to know when to refresh.
        /// </summary>
        public bool isChange { get; private set; }


        public StaffManager staffMgr
        {
            get { return Singleton<StaffManager>.Inst; }
        }


        public void Init()
        {
            // ResetTargetBase runs before cardPackHelper is assigned. On the first call its
            // ResetCardPack sees null and skips, and the new helper replaces any old one anyway.
            // It also raises isChange, which the last line sets back to false.
            ResetTargetBase();
            cardPackHelper = new StaffExpupHelper();

            sortType = SortType.NewCoach;
            filterType = FilterType.None;
            modeType = ExpModeType.CardPack;
            sortTypeCardPack = SortTypeByCardPack.LowExp;

            isChange = false;
        }


        /// <summary>
        /// Same effect as ResetMaterialBase.
        /// </summary>
        public void ClearSelectedStaff()
        {
            if (selMaterialBases == null)
                selMaterialBases = new List<StaffBase>();

            selMaterialBases.Clear();
        }


        void SetTargetBase(StaffBase stBase)
        {
            // A null argument passes IsValidTargetBase and clears the target. A staff member
            // already at max exp, or with no maximum, is rejected and also leaves the target null.
            // isChange is raised in every case.
            targetBase = IsValidTargetBase(stBase) ? stBase : null;

            isChange = true;
        }

        /// <summary> 타겟 교통정리 초기화 </summary>
        public void ResetTargetBase()
        {
            // Clearing the target also empties materials and card packs, so no selection outlives
            // its target.
            targetBase = null;

            isChange = true;

            ResetMaterialBase();
            ResetCardPack();
        }

        bool IsValidTargetBase(StaffBase stBase)
        {
            if (stBase != null)
            {
                if (stBase.isMaxExp) return false;
                if (stBase.maxExp <= 0) return false;
            }

            return true;
        }


        public void ResetChangeFlag()
        {
            isChange = false;
        }

        /// <summary> 재료 경험치 </summary>
        int GetMaterialExps()
        {
            int addExp = 0; // 합산 경험치
            int keepExp = 0; // 타겟 경험치

            double amount = eventAmount;

            if (selMaterialBases != null)
            {
                for (int i = 0; i < selMaterialBases.Count; ++i)
                {
                    // Each material's event-scaled exp is truncated on its own. Keep exp adds a
                    // table share of the material's current exp and is not event-scaled.
                    addExp += (int)(selMaterialBases[i].exp.materialEXP * amount);
                    // With a keep rate of 0.2, a material holding 350 exp contributes 70.
                    keepExp += (int)(selMaterialBases[i].currExp * keepPrecent);
                }
            }

            addExp += keepExp;
            return addExp;
        }


        /// <summary> 재료 교통정리 </summary>
        void SetMaterialBase(StaffBase stBase)
        {
            if (selMaterialBases != null)
            {
                // Selecting an already selected staff member (same uniqueID) deselects it.
                // Otherwise it is added only while fewer than selMaxCount are chosen, and is
                // ignored when the list is full.
                if (IsEqurlsByMaterialBases(stBase))
                {
                    selMaterialBases.Remove(stBase);
                }
                else if (selMaterialCount < selMaxCount)
                {
                    selMaterialBases.Add(stBase);
                }
            }
        }

        /// <summary> 재료 교통정리 초기화 </summary>
        public void ResetMaterialBase()
        {
            if (selMaterialBases == null)
                selMaterialBases = new List<StaffBase>();

            selMaterialBases.Clear();
        }

        /// <summary> 스태프 카드 선택 </summary>
        public void SetStaffCard(StaffBase stBase)
        {
            // The first pick becomes the target. Picking the target again clears the target,
            // materials and packs. Any other pick toggles it as a material, and material
            // eligibility is not checked here.
            if (isTarget)
            {
                if (IsEqurls(targetBase, stBase))
                    ResetTargetBase();
                else
                    SetMaterialBase(stBase);
            }
            else
                SetTargetBase(stBase);
        }


        #region CardPack 관련

        /// <summary> 카드팩 선택 </summary>
        public void SetCardPack(StaffExpupHelper.HelpItem hpItem)
        {
            // Any card pack change first drops the staff materials, so the projection below counts
            // only packs.
            ResetMaterialBase();

            if (IsEqualsByCardPack(hpItem))
            {
                // 카드팩 갯수 감소
                RemoveCardPack(hpItem);
            }
            else
            {
                // 최대 사용 갯수 체크
                if (selMaxCountCardPack <= cardPackHelper.count) return;

                ItemTBLData tableData = hpItem.itemTBLData;
                PackExpData packData = PackExpTBL.GetData(tableData.itemFilter, tableData.expGrade);

                double amount = eventAmount;
                int patAdd = 0;
                // The projection starts from the target's current exp plus the packs already
                // chosen, scaled by the event. targetBase is dereferenced below, so a target must
                // be set before calling.
                int patTemp = targetCurExp + (int)(cardPackExps * amount);
                float maxValue = targetBase.maxExp;

                // Units are added while the projection is below max. The test comes before adding,
                // so the last unit may overshoot. Example: current 900, max 1000, pack exp 80,
                // event 1.0 gives 900 -> 980 -> 1060, then stops after using 2 units, if at least
                // that many are held.
                for (int i = 0; i < hpItem.holdCount; ++i)
                {
                    if (maxValue <= patTemp) break;

                    patAdd = (int)(packData.exp * amount);
                    patTemp += patAdd;

                    // 사용 갯수 증가
                    hpItem.OnPlus();
                }

                // An item is registered only if at least one unit was used, which is not the case
                // when the target was already at max.
                if (0 < hpItem.usedCount)
                    cardPackHelper.Add(hpItem);
            }
        }

        /// <summary> 카드팩 경험치 </summary>
        int GetCardPackExps()
        {
            // customExp capped at the target's maxExp; left uncapped when there is no target.
            int addExp = customExp;

            if (targetBase != null)
            {
                return UnityEngine.Mathf.Min(targetBase.maxExp, addExp);
            }

            return addExp;
        }

        // 현재 선택한 카드팩 리스트에 있는지 체크
        public bool IsEqualsByCardPack(StaffExpupHelper.HelpItem hpItem)
        {
            return cardPackHelper.IsEqurls(hpItem);
        }

        // 카드팩 사용 갯수에서 제거
        private void RemoveCardPack(StaffExpupHelper.HelpItem hpItem)
        {
            cardPackHelper.Remove(hpItem);
        }

        /// <summary> 카드팩 교통정리 초기화 </summary>
        public void ResetCardPack()
        {
            if (cardPackHelper != null)
                cardPackHelper.Clear();
        }

        #endregion


        /// <summary> 스태프 비교 </summary>
        bool IsEqurls(StaffBase dest, StaffBase src)
        {
            // Identity is by uniqueID; a null on either side never matches.
            if (dest != null && src != null && dest.uniqueID == src.uniqueID)
                return true;

            return false;
        }

        public bool IsEqurlsByMaterialBases(StaffBase stBase)
        {
            // Relies on selMaterialBases being non-null, which construction guarantees.
            foreach (var item in selMaterialBases)
            {
                if (IsEqurls(item, stBase))
                    return true;
            }

            return false;
        }


        /// <summary> 타겟으로 사용하기 위해 필요한 스태프 리스트 얻어오기 </summary>
        List<StaffBase> GetTargetBaseList()
        {
            // A new list on each call, holding staff that are not rented and are still below max
            // exp.
            List<StaffBase> lst = new List<StaffBase>();
            List<StaffBase> staffs = staffMgr.GetStaffs();

            if (staffs != null && 0 < staffs.Count)
            {
                foreach (var item in staffs)
                {
                    if (IsValidByTargetBase(item))
                        lst.Add(item);
                    else
                        continue;
                }
            }

            return lst;
        }

        bool IsValidByTargetBase(StaffBase stBase)
        {
            if (stBase.isRental)
                return false;

            if (stBase.maxExp <= stBase.currExp)
                return false;

            return true;
        }


        /// <summary> 재료로 사용하기 위해 필요한 스태프 리스트 얻어오기 </summary>
        List<StaffBase> GetMaterialBaseList()
        {
            // A new list on each call. It stays empty while no target is set, because
            // IsValidByMaterialBase rejects everything then.
            List<StaffBase> lst = new List<StaffBase>();
            List<StaffBase> staffs = staffMgr.GetStaffs();

            if (staffs != null && 0 < staffs.Count)
            {
                foreach (var item in staffs)
                {
                    if (IsValidByMaterialBase(item))
                        lst.Add(item);
                    else
                        continue;
                }
            }

            return lst;
        }

        bool IsValidByMaterialBase(StaffBase stBase)
        {
            // Excludes the target itself and any rented, locked, training or equipped staff. Also
            // excludes any whose position and kind have no StaffKindDefineTBL entry or are not
            // flagged isExpupeMtrl.
            if (targetBase == null)
                return false;

            if (IsEqurls(targetBase, stBase))
                return false;

            if (stBase.isRental)
                return false;

            if (stBase.isLock)
                return false;

            if (stBase.isTraining)
                return false;

            if (stBase.isEquip)
                return false;

            StaffKindDefineData defineData = StaffKindDefineTBL.GetData(stBase.position, stBase.kind);
            if (defineData != null)
            {
                if (defineData.isExpupeMtrl == false)
                    return false;
            }
            else
            {
                return false;
            }
            

            return true;
        }


        /// <summary> 카드팩 리스트 얻어오기 </summary>
        List<StaffExpupHelper.HelpItem> GetCardPackList()
        {
            // Wraps each StaffRandomPack item in a new HelpItem on every call; the list is empty
            // if GatherItem returns false.
            List<StaffExpupHelper.HelpItem> hpItems = new List<StaffExpupHelper.HelpItem>();

            List<ItemData> itemData;
            if(Singleton<ItemManager>.Inst.GatherItem(ITEM_FILTER.StaffRandomPack, out itemData))
            {
                foreach (ItemData data in itemData)
                    hpItems.Add(new StaffExpupHelper.HelpItem(data));
            }

            return hpItems;
        }

        List<ItemData> GetCardPackListx()
        {
            // Returns whatever GatherItem wrote to the out parameter, regardless of its return
            // value.
            List<ItemData> itemData = null;
            if (Singleton<ItemManager>.Inst.GatherItem(ITEM_FILTER.StaffRandomPack, out itemData))
            {
            }

            return itemData;
        }


        /// <summary> 스태프 필터 </summary>
        public bool Filtering(StaffBase staffBase)
        {
            // Filter values without a case fall through to false.
            switch(filterType)
            {
                case FilterType.None:       return true;
                case FilterType.Manager:    return staffBase.enum_position == StaffPosition.Manager;
                case FilterType.Pitcher:    return staffBase.enum_position == StaffPosition.Pitcher;
                case FilterType.Batter:     return staffBase.enum_position == StaffPosition.Batter;
                case FilterType.Head:       return staffBase.enum_position == StaffPosition.Head;
            }

            return false;
        }

        /// <summary> 경험치 모드 타입 </summary>
        public bool SetExpModeType(ExpModeType type)
        {
            // Returns false when nothing changes. Switching to CardPack empties the staff
            // materials; switching to StaffCard empties the card packs.
            if (modeType == type) return false;

            switch (type)
            {
                case ExpModeType.CardPack:      ResetMaterialBase(); break;
                case ExpModeType.StaffCard:    ResetCardPack(); break;
            }

            modeType = type;

            return true;
        }

        /// <summary> 필터 타입 </summary>
        public bool SetFilterType(FilterType type)
        {
            // Same pattern as the other setters: returns true only when the value actually
            // changes.
            if (filterType == type) return false;

            filterType = type;

            return true;
        }

        /// <summary> 정렬 타입 </summary>
        public bool SetSortType(SortType type)
        {
            if (sortType == type) return false;

            sortType = type;

            return true;
        }

        public bool SetSortTypeByCardPack(SortTypeByCardPack type)
        {
            if (sortTypeCardPack == type) return false;

            sortTypeCardPack = type;

            return true;
        }


        /// <summary> 자동 선택 </summary>
        public void SetAutoSelect()
        {
            // lstMaterial is empty without a target, so the guard below also keeps
            // targetBase.maxExp from being read without one.
            List<StaffBase> sortList = lstMaterial;

            if (sortList != null && 0 < sortList.Count)
            {
                // The list is a fresh copy from GetMaterialBaseList, so sorting reorders nothing
                // else.
                sortList.Sort(CompareAutoSelect);
                ResetMaterialBase();

                int addExp = 0;
                int keepExp = 0;
                int patExp = targetCurExp;
                
                // Same multiplier rule as eventAmount: an active event with value 150 gives 1.5,
                // and a value of 100 or less keeps 1.0.
                double amount = 1d;
                PeriodEvent evt = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.StaffExpup);
                if (evt != null && evt.IsActive() && 100 < evt.value)
                    amount = evt.value * 0.01;

                foreach (var item in sortList)
                {
                    // Greedy fill; checks come before adding, so the last pick may overshoot max.
                    // Example: current 500, max 1000, each pick worth 300 with no keep gives 500
                    // -> 800 -> 1100, selecting two staff. The fill also stops at selMaxCount.
                    // Card packs already chosen are neither cleared nor counted.
                    if (targetBase.maxExp <= patExp) break;
                    if(selMaxCount <= selMaterialBases.Count) break;

                    addExp = (int)(item.materialExp * amount);
                    keepExp = (item.currExp > 0) ? (int)(item.currExp * keepPrecent) : 0;
                    patExp += addExp + keepExp;

                    SetMaterialBase(item);
                }
            }
        }

        /// <summary> 자동 선택 - 카드팩 </summary>
        public void SetAutoSelectByCardPack()
        {
            // Fresh HelpItem wrappers, sorted by exp then item ID. Without a target, maxValue is 0
            // and the loop stops at once.
            List<StaffExpupHelper.HelpItem> sortList = lstCardPack;

            if (sortList != null && 0 < sortList.Count)
            {
                sortList.Sort(CompareAutoSelectByCardPack);
                ResetCardPack();

                int addExp = 0;
                // The projection starts from current exp only; selected staff materials are
                // neither counted nor cleared.
                int patExp = targetCurExp;
                float maxValue = targetMaxExp;

                double amount = 1d;
                PeriodEvent evt = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.StaffExpup);
                if (evt != null && evt.IsActive() && 100 < evt.value)
                    amount = evt.value * 0.01;

                foreach (var item in sortList)
                {
                    // The outer checks cap distinct items at selMaxCountCardPack. The inner loop
                    // adds units of one item until max, overshooting by at most one unit. Exp here
                    // comes from item.expData, not from PackExpTBL as in SetCardPack.
                    if (maxValue <= patExp) break;
                    if (selMaxCountCardPack <= cardPackHelper.count) break;

                    for (int i = 0; i < item.holdCount; ++i)
                    {
                        if (maxValue <= patExp) break;

                        addExp = (int)(item.expData.exp * amount);
                        patExp += addExp;

                        item.OnPlus();
                    }

                    if (0 < item.usedCount)
                        cardPackHelper.Add(item);
                }
            }
        }


        int CompareAutoSelect(StaffBase left, StaffBase right)
        {
            // Orders by kind, then by grade with the arguments swapped so grade order is reversed,
            // then by position.
            int result = global::Staff.Utility.CompareByStaffKind(left, right);
            if (result == 0)
                result = global::Staff.Utility.CompareByStaffGrade(right, left);

            if (result == 0)
                result = global::Staff.Utility.CompareByStaffPosition(left, right);

            return result;
        }

        int CompareAutoSelectByCardPack(StaffExpupHelper.HelpItem left, StaffExpupHelper.HelpItem right)
        {
            // Orders by exp, with ties broken by item ID; the auto-fill takes items front to back
            // in this order.
            int result = StaffExpupHelper.HelpItem.CompareByExp(left, right);
            if (result == 0)
                result = StaffExpupHelper.HelpItem.CompareByItemID(left, right);

            return result;
        }



        // =========================================================
        // Static Part
        // =========================================================

        static float keepPrecent
        {
            // The table value is a percent, so 20 gives 0.2. It is read from the table on every
            // access.
            get { return StaffDefineTBL.GetData(StaffDefine.Staff_AddExpupPrecent) / 100f; }
        }

        // =========================================================
        // Util Part
        // =========================================================

        /// <summary>
        /// 합산 경험치
        /// </summary>
        public int customExp
        {
            get
            {
                // Reuses the fields as scratch, and every read overwrites them. Material exp and
                // pack exp are summed raw, then scaled by the event together and truncated once.
                // Keep exp is added afterwards, unscaled. Example: materials 100 + 200, packs 300,
                // keep 40 and event 1.5 give 600 * 1.5 + 40 = 940.
                addExps = 0;
                keepExp = 0;

                if (selMaterialBases != null)
                {
                    for (int i = 0; i < selMaterialBases.Count; ++i)
                    {
                        addExps += selMaterialBases[i].exp.materialEXP;
                        keepExp += (int)(selMaterialBases[i].currExp * keepPrecent);
                    }
                }

                if (isCardPackMaterial)
                {
                    addExps += cardPackHelper.addExps;
                }

                int patAdd = (int)(addExps * eventAmount);
                patAdd += keepExp;

                addExps = patAdd;

                return addExps;
            }
        }

        /// <summary>
        /// 합산 경험치 비율
        /// </summary>
        public double eventAmount
        {
            get
            {
                // Only an active StaffExpup event above 100 counts: 150 gives 1.5, while 80 or 100
                // gives 1.0, so the multiplier never drops below 1.
                PeriodEvent evt = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.StaffExpup);
                if (evt != null && evt.IsActive() && 100 < evt.value)
                {
                    return evt.value * 0.01;
                }

                return 1.0;
            }
        }


        /// <summary>
        /// 경험치 비율
        /// </summary>
        public float customAmount
        {
            get
            {
                // Zero when nothing is selected. Otherwise it is the projected fraction of max,
                // unclamped, for example (700 + 500) / 1000 = 1.2.
                float add = customExp;

                // 경험치가 존재할 때만 처리
                if (0 < add)
                {
                    return (targetCurExp + add) / targetMaxExp;
                }

                return 0f;
            }
        }

        /// <summary>
        /// target 리스트
        /// </summary>
        public List<StaffBase> lstTartget
        {
            get
            {
                // Rebuilt on every read, as are lstMaterial and lstCardPack; each read scans
                // StaffManager's staff or ItemManager's items again.
                return GetTargetBaseList();
            }
        }

        /// <summary>
        /// 재료 리스트
        /// </summary>
        public List<StaffBase> lstMaterial
        {
            get
            {
                return GetMaterialBaseList();
            }
        }

        /// <summary>
        /// 카드팩 리스트
        /// </summary>
        public List<StaffExpupHelper.HelpItem> lstCardPack
        {
            get
            {
                return GetCardPackList();
            }
        }

        /// <summary>
        /// Scratch totals written by the customExp getter; nothing else here reads them.
        /// </summary>
        int addExps;
        int keepExp;
    }
}
