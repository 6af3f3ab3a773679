using System.Collections.Generic;
using Equip;
using LitJson;

namespace EquipUpgrade
{
    /// <summary>
    /// Selection state for the equipment upgrade screen: the chosen material items, the one target
    /// equip, toolbar sort/filter choices and the exp-up item helper. isCombineSet switches
    /// selection into combine mode, where the list keeps at most three items.
    /// </summary>
    public class SetInfo
    {
        #region Constructor
        /// <summary>
        /// Starts with an empty selection, sort High and filter All; targetEquip stays null until
        /// SetTargetEquip is called.
        /// </summary>
        public SetInfo(bool isCombineSet)
        {
            selItemDatas = new List<EquipBase>();
            this.isCombineSet = isCombineSet;
            this.equipSortType = TeamManage.Equip.EquipSortType.High;
            this.equipFilterType = TeamManage.Equip.EquipFilterType.All;
            this.expupHelper = new EquipExpUpHelper();
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// 선택된 아이템들.
        /// </summary>
        public List<EquipBase> selItemDatas { get; private set; }
        /// <summary>
        /// 선택된 아이템 수.
        /// </summary>
        public int selItemCount { get { return null != selItemDatas ? selItemDatas.Count : 0; } }
        /// <summary>
        /// 아이템이 선택되었는가?
        /// </summary>
        public bool isSelItems { get { return 0 < selItemCount ? true : false; } }
        /// <summary>
        /// 합성 할 수 있는 상태인가?
        /// <para>장비 3개 선택.</para>
        /// </summary>
        public bool isEnableCombine { get { return selItemCount == 3 ? true : false; } }
        /// <summary>
        /// 선택된 장비 수가 최대치인가?
        /// </summary>
        public bool isSelEnchantMax { get { return selEnchantMaxCount == selItemCount ? true : false; } }
        /// <summary>
        /// 단순 합성 설정.
        /// </summary>
        public bool isCombineSet { get; private set; }
        /// <summary>
        /// 선택된 장비 툴바 정렬 설정 타입.
        /// </summary>
        public TeamManage.Equip.EquipSortType equipSortType { get; private set; }
        /// <summary>
        /// 선택된 장비 툴바 필터 설정 타입.
        /// </summary>
        public TeamManage.Equip.EquipFilterType equipFilterType { get; private set; }
        /// <summary>
        /// ItemManager
        /// </summary>
        public ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
        /// <summary>
        /// 강화 최대치
        /// </summary>
        public int selEnchantMaxCount { get { return 10; } }
        /// <summary>
        /// 강화할 대상 장비.
        /// <para>강화할 대상은 항상 1명.</para>
        /// </summary>
        public EquipBase targetEquip { get; private set; }
        /// <summary>
        /// 강화아이템
        /// </summary>
        public EquipExpUpHelper expupHelper { get; private set; }
        /// <summary>
        /// EquipExpUpHelper 고려된 customExp
        /// </summary>
        public int customExp
        {
            // This getter has side effects: it overwrites the addExps field and calls
            // expupHelper.OnPlusBreak, so reading it twice recomputes and re-notifies the helper.
            // Without targetEquip, isMaxExp is false.
            get
            {
                addExps = 0;
                if (null != selItemDatas)
                {
                    for (int i = 0; i < selItemDatas.Count; ++i)
                    {
                        // Sum of the exp each selected material gives, before any event bonus.
                        addExps += selItemDatas[i].addExpPoint;
                    }
                }
                if (null != expupHelper)
                    addExps += expupHelper.addExps;
                // The bonus multiplies the combined total, and the cast truncates toward zero.
                // Example: 155 exp with a 150 event gives 232, not 232.5.
                addExps = (int)(addExps * eventAmount);
                // isMaxExp reads addExps after the multiplier, so the helper is told whether the
                // boosted total reaches maxExpPoint. Keep this after the multiplication. The null
                // check above does not cover this call.
                expupHelper.OnPlusBreak(isMaxExp);
                return addExps;
            }
        }
        /// <summary>
        /// 이벤트 적용 경험치 값.
        /// </summary>
        public double eventAmount
        {
            get
            {
                // The multiplier comes from the EquipExpup period event. Without an active event,
                // or with a value of 100 or less, the multiplier is 1.0, so an event can never
                // lower exp.
                PeriodEvent eventData = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.EquipExpup);
                if (null != eventData && eventData.IsActive())
                {
                    // The event value is a percentage. Example: 150 gives a 1.5x multiplier.
                    if (100 < eventData.value)
                        return (eventData.value * 0.01);
                }
                return 1.0;
            }
        }
        /// <summary>
        /// 경험치 100%
        /// </summary>
        public bool isMaxExp { get { return targetEquip != null && targetEquip.maxExpPoint <= targetEquip.exp + addExps ? true : false; } }
        #endregion

        public void InitSetInfo()
        {
            // Only clears the selection. targetEquip and the expupHelper contents keep their
            // current values.
            ClearSelectItemData();

            this.equipSortType = TeamManage.Equip.EquipSortType.High;
            this.equipFilterType = TeamManage.Equip.EquipFilterType.All;
        }
        /// <summary>
        /// 선택된 아이템을 초기화 시킵니다.
        /// </summary>
        public void ClearSelectItemData()
        {
            if (null != selItemDatas)
                selItemDatas.Clear();
        }

        /// <summary>
        /// 강화 대상 장비 설정.
        /// </summary>
        /// <param name="eqBase">강화 대상 장비.</param>
        public void SetTargetEquip(EquipBase eqBase)
        {
            // Only exp-up items whose grade equals the target equip's grade are passed to the
            // helper. An empty list is passed when none match or the table is empty.
            targetEquip = eqBase;
            var useEquipExpList = new List<ItemTBLData>();
            var equipExpList = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.EquipExpUpItem);
            if (null != equipExpList && 0 < equipExpList.Count)
            {
                var count = equipExpList.Count;
                for (var i = 0; i < count; ++i)
                {
                    if (equipExpList[i].grade == targetEquip.grade)
                        useEquipExpList.Add(equipExpList[i]);
                }
            }
            expupHelper.Apply(useEquipExpList);
        }

        /// <summary>
        /// 선택된 장비 목록에 있는지?
        /// </summary>
        /// <param name="_eqBase"></param>
        /// <returns></returns>
        public bool IsEqurls(EquipBase _eqBase)
        {
            // Matches through Equals, whereas the SetSelectEquip toggle matches through IsEqual;
            // the two may disagree for the same item.
            if (isSelItems)
            {
                foreach (var item in selItemDatas)
                {
                    if (item.Equals(_eqBase))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 선택된 장비 목록에 있는지?
        /// </summary>
        /// <param name="uID"></param>
        /// <returns></returns>
        public bool IsEqurls(int uID)
        {
            if (isSelItems)
            {
                foreach (var item in selItemDatas)
                {
                    if (item.uniqueID == uID)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 선택 리스트 초기화.
        /// </summary>
        public void ResetSelectEquip()
        {
            selItemDatas?.Clear();
        }
        public void SetSelectEquip(int uID)
        {
            
        }
        /// <summary>
        /// 선택한 장비에 추가/제거.
        /// </summary>
        /// <param name="_eqBase"></param>
        public void SetSelectEquip(EquipBase _eqBase)
        {
            // Toggle: if the item is already selected it is removed and nothing is added.
            // Returning right after Remove keeps the foreach from running on a changed list.
            if (isSelItems)
            {
                foreach (var item in selItemDatas)
                {
                    if (item.IsEqual(_eqBase))
                    {
                        selItemDatas.Remove(item);
                        return;
                    }
                }
            }
            // In combine mode with three items already chosen, the oldest pick is dropped so the
            // new one fits and the count stays at three. Outside combine mode nothing here caps
            // the list at selEnchantMaxCount.
            if(isEnableCombine && isCombineSet)
            {
                selItemDatas.RemoveAt(0);
            }
            selItemDatas.Add(_eqBase);
        }
        public List<EquipBase> GetCloneItemDatas()
        {
            // Shallow copy: a new list that holds the same EquipBase references, so callers can
            // change the list without changing the selection.
            List<EquipBase> clone = new List<EquipBase>();
            if (isSelItems)
            {
                foreach (EquipBase btr in selItemDatas)
                {
                    clone.Add(btr);
                }
            }
            return clone;
        }
        /// <summary>
        /// 선택된 장비 중 지정 등급에 해당하는 장비가 몇개 있는지 확인
        /// </summary>
        /// <param name="grade"></param>
        /// <returns></returns>
        public int GetSelectedEquipCountByGrade(int grade)
        {
            int select = 0;

            // Any selected item whose equip data or grade row is missing makes the whole count 0,
            // not just skips that item.
            foreach (EquipBase eqBase in selItemDatas)
            {
                PlayerEquipData infoData = null;
                if(false == Manage.Utility.GetEquipData(eqBase.itemID, out infoData))
                        return 0;

                EquipGradeData gradeData = EquipGradeTBL.GetData(infoData.grade);
                if (null == gradeData)
                    return 0;

                if (gradeData.gradeNo == grade)
                    select++;
            }

            return select;
        }

        /// <summary>
        /// 툴바 필터 변경.
        /// </summary>
        /// <param name="type"></param>
        public void SetEquipFilterType(TeamManage.Equip.EquipFilterType type)
        {
            this.equipFilterType = type;
        }
        /// <summary>
        /// 툴바 정렬 변경.
        /// </summary>
        /// <param name="type"></param>
        public void SetEquipSortType(TeamManage.Equip.EquipSortType type)
        {
            this.equipSortType = type;
        }
        /// <summary>
        /// 강화된 장비가 있는지 확인.
        /// </summary>
        /// <returns></returns>
        public bool IsSelectedSpecialEquip()
        {
            // Because this is always true, any item whose isTranscendMax is true counts as
            // special, as do transcended items and items with exp above zero.
            bool _isMaxTranscend = true;
            foreach (EquipBase eqBase in selItemDatas)
            {
                if (eqBase.isTranscend || _isMaxTranscend == eqBase.isTranscendMax || 0 < eqBase.exp)
                    return true;
            }
            return false;
        }

        void SetExpupHelpItemPlus()
        {
        }
        void SetExpupHeplItemMinus()
        {
        }

        int addExps = 0;
        /// <summary>
        /// Does the same as customExp, including the helper notification and the addExps overwrite.
        /// </summary>
        int GetAddExpPoint()
        {
            addExps = 0;
            if (null != selItemDatas)
            {
                for (int i = 0; i < selItemDatas.Count; ++i)
                {
                    addExps += selItemDatas[i].addExpPoint;
                }
            }
            if (null != expupHelper)
                addExps += expupHelper.addExps;
            addExps = (int)(addExps * eventAmount);
            expupHelper.OnPlusBreak(isMaxExp);
            return addExps;
        }
        
    }
}
