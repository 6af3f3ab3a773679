/*
 * Holds the selection state for levelling up an equipment item: the target, up to 10 material
 * equipment items, at most one card pack, the sort and filter types, and the current mode. The
 * mode keeps materials and card packs apart: card pack mode and SetCardPack clear the materials
 * and reset expupHelper, while equip item mode clears the card pack. customExp adds up the
 * experience from all three sources and scales it by an active event rate. It caches the total in
 * addExps, which isMaxExp reads, so isMaxExp is current only after customExp has been read.
 * SetTargetEquip must come before SetCardPack and the lstMaterial read, because both read the
 * target without a null check.
 */
using System.Collections.Generic;
using TeamManage.Equip;
using Manage;

namespace EquipUpgrade.Expup
{
    using EMode = ExpupModeType;


    /// <summary>装備進化情報構造体</summary>
    public class SetInfo
    {
        #region メンバー変数

        /// <summary>
        /// Written by each customExp read; isMaxExp compares against whatever value was stored
        /// last.
        /// </summary>
        private int addExps;                //!< 追加処理用EXP

        #endregion


        /// <summary>コンストラクタ</summary>
        public SetInfo()
        {
            materialEquips = new List<EquipBase>();
            equipSortType  = EquipSortType.High;
            equipFilterType= EquipFilterType.All;
            modeType       = EMode.EquipItem;
            expupHelper    = new EquipExpUpHelper();
            // Separate helpers: expupHelper holds exp-up items matching the target's grade, and
            // cardPackHelper holds the chosen card pack.
            cardPackHelper = new EquipExpUpHelper();
        }

        #region プロパティ

        /// <summary>ターゲット装備アイテム</summary>
        public EquipBase targetEquip { get; private set; }

        /// <summary>ターゲット装備アイテム</summary>
        public int targetCurExp
        {
            get { return targetEquip != null ? targetEquip.exp : 0; }
        }

        /// <summary>ターゲット装備必要素材個数 = 1</summary>
        public bool isTarget
        {
            get { return targetEquip != null ? true : false; }
        }

        /// <summary>装備アイテム(指定しているアイテムはない)</summary>
        public List<EquipBase> materialEquips { get; private set; }

        /// <summary>装備素材個数</summary>
        public int materialCount
        {
            get { return materialEquips != null ? materialEquips.Count : 0; }
        }

        /// <summary>装備素材最大指定数 = 10</summary>
        public int materialMaxCount { get { return 10; } }

        /// <summary>装備素材最大指定条件</summary>
        public bool isMaterialMax
        {
            get { return materialMaxCount <= materialCount ? true : false; }
        }

        /// <summary>装備素材指定条件</summary>
        public bool isHaveMaterial
        {
            get { return 0 < materialCount; }
        }

        /// <summary>EQUIP EXPUP 扱いヘルパー</summary>
        public EquipExpUpHelper expupHelper { get; private set; }

        public EquipExpUpHelper cardPackHelper { get; private set; }

        /// <summary>装備素材カードパック個数</summary>
        public int cardPackCount
        {
            get { return cardPackHelper.items.Count; }
        }

        /// <summary>装備素材カードパック最大指定数 = 1 </summary>
        public int cardPackMaxCount { get { return 1; } }

        /// <summary>装備素材カードパック最大指定条件</summary>
        public bool isCardPackMax
        {
            get { return cardPackMaxCount <= cardPackCount ? true : false; }
        }

        /// <summary>装備素材カードパック指定条件</summary>
        public bool isUsedCardPack
        {
            get { return 0 < cardPackCount; }
        }

        /// <summary>ソートタイプ</summary>
        public EquipSortType equipSortType { get; private set; }

        /// <summary>フィルタータイプ</summary>
        public EquipFilterType  equipFilterType { get; private set; }

        /// <summary>モードタイプ</summary>
        public EMode modeType { get; private set; }

        /// <summary>モードタイプ</summary>
        public bool isModeByEquipItem
        {
            get { return (modeType == EMode.EquipItem) ? true : false; }
        }

        /// <summary>加算経験値</summary>
        public int customExp
        {
            get
			{
                // The total is rebuilt from zero on every read, so nothing carries over between
                // reads.
                addExps = 0;

                // 装備アイテムのEXP加算
                if (materialEquips != null)
                {
                    for (int i = 0; i < materialEquips.Count; ++i)
                    {
                        addExps += materialEquips[i].addExpPoint;
                    }
                }

                // EQIP EXPUP の 加算
                if (expupHelper != null)
                {
                    addExps += expupHelper.addExps;
                }

                // カードパックEXPの加算
                if (cardPackHelper != null)
                {
                    addExps += cardPackHelper.addExps;
                }

                // EXPアップイベント加算
                addExps = (int)(addExps * eventAmount);
                // Reading the total also tells expupHelper whether the target would reach its cap.
                // isMaxExp sees the addExps value just computed above.
                expupHelper.OnPlusBreak(isMaxExp);

                return addExps;
            }
        }



		/// <summary>経験値加算イベント倍率</summary>
		public double eventAmount
		{
			get
			{
				// EQUIPイベントのデータを習得する
				PeriodEvent periodEv = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.EquipExpup);
				// The event value is a percentage and is only used when above 100. For example,
				// 150 gives 1.5; a value of 100 or less, or no active event, gives 1.
				if (periodEv != null && periodEv.IsActive() && 100 < periodEv.value)
				{
					return (periodEv.value * 0.01);
				}

				return 1f;
			}
		}

        /// <summary>EXP 追加条件</summary>
        public bool isAddExp
        {
            // Goes through customExp, so checking this also updates addExps and notifies
            // expupHelper.
            get { return 0 < customExp ? true : false; }
        }

        /// <summary>ターゲットEQUIPのEXPが例外以上指定条件</summary>
        public bool isMaxExp
        {
            get
			{
                // Without a target this is false. addExps is
                // whatever the last customExp read left there.
                return (targetEquip != null && targetEquip.maxExpPoint <= targetEquip.exp + addExps)
                     ? true : false;
            }
        }

        /// <summary>アイテムマネージャー</summary>
        public ItemManager itemMgr
        {
            get { return Singleton<ItemManager>.Inst; }
        }

        /// <summary>装備マネージャー</summary>
        public EquipManager equipMgr
        {
            get { return Singleton<EquipManager>.Inst; }
        }

        /// <summary>最大素材リスト</summary>
        public List<EquipBase>      lstMaterial { get { return GetMaterialBaseList(); } }

        /// <summary>最大素材リスト</summary>
        public List<EquipExpUpHelper.HelpItem> lstCardPack { get { return GetCardPackList(); } }

        #endregion

        /// <summary>
        /// リセット
        /// </summary>
        public void Reset()
        {
            // Clears both material sources and the card pack; the target and mode are kept.
            ResetMaterialEquips();
            ResetCardPack();
            expupHelper.Clear();
        }

        /// <summary>
        /// [ 装備アイテム ] 全解除
        /// </summary>
        public void ResetMaterialEquips()
        {
            if (materialEquips != null)
            {
                materialEquips.Clear();
            }
        }

        /// <summary>
        /// [ カードパック ] 全解除
        /// </summary>
        public void ResetCardPack()
        {
            if (cardPackHelper != null)
            {
                cardPackHelper.Clear();
            }
        }


        /// <summary>ターゲットセット</summary>
        public void SetTargetEquip(EquipBase eqBase)
        {
            // A new target drops every chosen material and card pack, then rebuilds the exp-up
            // items for the new target's grade.
            targetEquip = eqBase;
            ResetMaterialEquips();
            ResetCardPack();

            // ExpUp Helper ヘルプアイテム 構築
            GetEquipExpupHelperItem();
        }

        /// <summary>装備アイテムセット</summary>
        public void SetMaterialEquip(EquipBase _eqBase)
        {
            // 登録解除条件
            if (isHaveMaterial)
            {
                // Acts as a toggle: a material equal by IsEqual is removed and the method returns
                // at once, so the list is never changed after the loop continues. Otherwise the
                // item is added only while fewer than 10 are chosen; at the limit the call does
                // nothing.
                foreach (EquipBase item in materialEquips)
                {
                    if (item.IsEqual(_eqBase))
                    {
                        materialEquips.Remove(item);
                        return;
                    }
                }

            }

            // 登録追加条件
            if (materialCount < materialMaxCount)
            {
                materialEquips.Add(_eqBase);
            }
        }

        
        /// <summary>カードパックセット</summary>
        public void SetCardPack(EquipExpUpHelper.HelpItem hpItem)
        {
            // Choosing or removing a card pack always clears the chosen materials and resets
            // expupHelper first.
            ResetMaterialEquips();
            expupHelper.Reset();

            // セット解除条件
            if (IsEqualsByCardPack(hpItem))
            {
                // Picking the pack that is already set removes it, so calling twice toggles it.
                RemoveCardPack(hpItem);
            }
            else
            {
                // セット追加条件.
                if (cardPackMaxCount <= cardPackHelper.count)
                    return;

                ItemTBLData itemData = hpItem.itemTBLData;

                // カードパックEXPの加算情報を取得
                PackExpData packExpData = PackExpTBL.GetData(itemData.itemFilter, itemData.expGrade);

                // 加算ポイントを取得
                int addExpPoint = 0;
                int curExpPoint = targetCurExp;

                // Uses one pack at a time, up to the number held, and stops once the running exp
                // reaches the target's cap. For example, with a cap of 1000, current exp of 700,
                // pack exp of 200 and an event rate of 1.5, the first pass adds 300 and reaches
                // 1000, so the second pass stops and only one pack is counted.
                for (int i = 0; i < hpItem.holdCount; ++i)
                {
                    // 経験値が最大まで溜まり次第、使用数ストップ
                    if (targetEquip.maxExpPoint <= curExpPoint)
                        break;

                    addExpPoint = (int)(packExpData.exp * eventAmount);

                    curExpPoint += addExpPoint;
                    hpItem.OnPlus();
                }


                cardPackHelper.Add(hpItem);
            }
        }


        /// <summary>
        /// カードパックを解除する
        /// </summary>
        /// <param name="hpItem">HelpItem</param>
        private void RemoveCardPack(EquipExpUpHelper.HelpItem hpItem)
        {
            cardPackHelper.Remove(hpItem);
        }


        /// <summary>
        /// EXPUPモードタイプのセット
        /// </summary>
        /// <param name="_modeType">EXPUPモードタイプ</param>
        /// <param name="force">強制処理</param>
        public bool SetExpupModeType(EMode _modeType, bool force = false)
        {
            // 強制処理でないなら
            if (!force && modeType == _modeType)
                return false;

            // モードセット
            modeType = _modeType;

            // モードごとの初期化処理
            switch (modeType)
            {
                // 装備アイテム指定
                case EMode.EquipItem :
                    cardPackHelper.Clear();
                    break;

                // カードパック指定
                case EMode.CardPack :
                    ResetMaterialEquips();
                    expupHelper.Reset();
                    break;
            }

            return true;
        }



        /// <summary>ソートタイプのセット</summary>
        public bool SetEquipItemSortType(EquipSortType type)
        {
            // Always succeeds; the return value is for callers that expect one.
            equipSortType = type;
            return true;
        }

        /// <summary>現在の装備素材に、指定したグレードが何個存在しているかを返す</summary>
        public int GetGradeCountByEquipMaterials(int grade)
        {
            int count = 0;

            foreach (var item in materialEquips)
            {
                PlayerEquipData pEqData = null;

                // Any material without equipment or grade data makes the whole count 0, even if
                // earlier items matched.
                if (!Manage.Utility.GetEquipData(item.itemID, out pEqData))
                    return 0;

                // グレードデータ取得
                EquipGradeData gradeData = EquipGradeTBL.GetData(pEqData.grade);

                if (gradeData == null)
                    return 0;

                if (gradeData.gradeNo == grade)
                    ++count;
            }

            return count;
        }
        


        #region privateMethod

        /// <summary>素材リスト取得</summary>
        private List<EquipBase> GetMaterialBaseList()
        {
            // A new list is built on every read of lstMaterial.
            List<EquipBase> materialList = new List<EquipBase>();
            List<EquipBase> noneEquips = equipMgr.GetNoneEquips();

            if (noneEquips != null && 0 < noneEquips.Count)
            {
                // 自信を削除する
                for (int is_base = 0; is_base < noneEquips.Count; is_base++)
                {
                    // Only the first entry with the target's uniqueID is removed, and the rest are
                    // then filtered by the target's equipment type.
                    if (targetEquip.uniqueID
                     == noneEquips[is_base].uniqueID)
                    {
                        noneEquips.Remove(noneEquips[is_base]);
                        break;
                    }
                }
                
                foreach (EquipBase item in noneEquips)
                {
                    if (Equip.Utility.IsFilter(targetEquip.enum_EquipType, item))
                      materialList.Add(item);
                }
            }

            return materialList;
        }


        /// <summary>カードパック素材リスト取得</summary>
        private List<EquipExpUpHelper.HelpItem> GetCardPackList()
        {
            // リスト確保
            List<EquipExpUpHelper.HelpItem> stackItemList = new List<EquipExpUpHelper.HelpItem>();

            // Each held card pack item becomes a new HelpItem on every read of lstCardPack; when
            // nothing is gathered, the list stays empty.
            List<ItemData> expupCardPackItems = null;

            // 装備進化カードパックを取得する
            if (Singleton<ItemManager>.Inst.GatherItem(ITEM_FILTER.EquipRandomPack,
                                                      out expupCardPackItems))
            {
                foreach (ItemData item in expupCardPackItems)
                {
                    stackItemList.Add(new EquipExpUpHelper.HelpItem(item));
                }
            }

            return stackItemList;
        }



        /// <summary>
        /// Equip Itemに応じてExpUpHelpeExpUpHelperItemを構築する
        /// </summary>
        private void GetEquipExpupHelperItem()
        {
            expupHelper.Clear();

            # region ITEM_TABLEの取得

            // Without a target the helper is only cleared. With one, it gets every exp-up item
            // whose grade equals the target's grade, which may be none.
            if (targetEquip != null)
            {
                List<ItemTBLData> itemList = new List<ItemTBLData>();
                List<ItemTBLData> expupList = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.EquipExpUpItem);

                if (expupList != null && 0 < expupList.Count)
                {
                    foreach (ItemTBLData item in expupList)
                    {
                        if (item.grade == targetEquip.grade)
                        {
                            itemList.Add(item);
                        }
                    }
                }

                expupHelper.Apply(itemList);
            }

            #endregion
        }
        #endregion


        /// <summary>装備アイテム条件</summary>
        public bool IsEqualsByMaterial(EquipBase eqBase)
        {
            if (isHaveMaterial)
            {
                foreach (EquipBase IT in materialEquips)
                {
                    // Matches with Equals, while SetMaterialEquip matches with IsEqual.
                    if (IT.Equals(eqBase))
                        return true;
                }
                
            }

            return false;
        }

        /// <summary>カードパック条件</summary>
        public bool IsEqualsByCardPack(EquipExpUpHelper.HelpItem hpItem)
        {
            return cardPackHelper.IsEqurls(hpItem);
        }
    }
}
