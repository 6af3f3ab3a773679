/*
 * Fills one row of the equipment set list: background colour, set name, grade icon, set stat lines
 * and an icon for each piece belonging to the set. Apply runs the steps in a fixed order, and each
 * nested EquipSetStatViewUI shows the bonus for one entry of the set's setDatas, chosen by its
 * enum_SetType index. The piece icons come from a lazily built GameObjectPool that is cleared
 * before every fill, and the filled icons are tracked in equipInfoItems.
 */
using UnityEngine;
using System.Collections.Generic;


using Manage;


public class EquipSetCollectionItemListUI : UIBase
{

	#region SerializeField
	//----------------------------------------
	[SerializeField] private UISprite                   sprite_BackImg      = null;
	[SerializeField] private UILabel					label_SetName		= null;
	[SerializeField] private UISprite 					sprite_GradeIcon	= null;
	
	[SerializeField] private UIGrid					    uiGrid_EquipIcon	= null;

	[SerializeField] private UIBase						goPrefab			= null;

	
	/// <summary>
	/// Describes one stat bonus slot for a set. Because enum_SetType has no explicit values, First
	/// reads setDatas[0] and Secound reads setDatas[1]. Both Apply overloads hide the slot first,
	/// then fill it only when that index exists; a null set or a short list leaves the name empty
	/// and both stat roots hidden.
	/// </summary>
	[System.Serializable]
	public class EquipSetStatViewUI
	{
		public enum SetNoType
		{
			First,
			Secound
		}

		public SetNoType					            enum_SetType;
		public UIGrid                                   uiGrid;
		public UILabel						            label_SetName       = null;

		public GameObject                              goRootStat1        = null;
		public UILabel						            label_Stat1		    = null;
		public UISprite                                 sprite_StatBG1      = null;

		public GameObject                              goRootStat2         = null;
		public UILabel						            label_Stat2		    = null;
		public UISprite                                 sprite_StatBG2      = null;

        /// <summary>装備セットデータ</summary>
        private EquipSetUnit                            setUnit             = null;


        /// <summary>　ステータス情報初期化 (設定しているだけ | 空データの場合) </summary>
        public void Apply(EquipSetData setData)
        {
            Reset();

            // An out-of-range index gives a null unit, which skips all filling below.
            setUnit = (setData != null && (int)enum_SetType < setData.setDatas.Count) ? setData.setDatas[(int)enum_SetType] : null;

            if (setUnit != null)
			{
				UIUtil.SetLabel(label_SetName, Manage.Utility.GetStringFormat(932108, new object[] { setData.setDatas[(int)enum_SetType].setCount }), null);

                // アクティブ状態確認（）
				SetOption1(setData);
                
				// ステータス
				UIUtil.SetColor(sprite_StatBG1, ContentsColorTBL.GetColor(9));
				// With no player to compare against, both backgrounds use colour 9.
				UIUtil.SetColor(sprite_StatBG2, ContentsColorTBL.GetColor(9));
            }
        }

        /// <summary>　ステータス情報初期化　（設置+黄緑かどうか）</summary>
        public void Apply(PlayerBase player, EquipSetData _eqSet)
        {
            // Works like the other overload, but also colours the backgrounds by whether the
            // player has reached this unit's piece count.
            Reset();

            setUnit = (_eqSet != null && (int)enum_SetType < _eqSet.setDatas.Count) ? _eqSet.setDatas[(int)enum_SetType] : null;

			if (setUnit != null)
			{
				UIUtil.SetLabel(label_SetName, Manage.Utility.GetStringFormat(932108, new object[] { _eqSet.setDatas[(int)enum_SetType].setCount }), null);

				SetOption1(_eqSet);

                // アクティブ状態確認（）
                SetEquip    equip       = player.equipment.GetSetEquip(_eqSet.uID);

				if( null != equip && null != setUnit ) {
					// ステータス
					UIUtil.SetColor(sprite_StatBG1, (setUnit.setCount <= equip.setUnitData.setCount) ?
							ContentsColorTBL.GetColor(20) : ContentsColorTBL.GetColor(9));
							
					UIUtil.SetColor(sprite_StatBG2, (setUnit.setCount <= equip.setUnitData.setCount) ?
							ContentsColorTBL.GetColor(20) : ContentsColorTBL.GetColor(9));
				} else {
					// ステータス
					UIUtil.SetColor(sprite_StatBG1, ContentsColorTBL.GetColor(9));
					UIUtil.SetColor(sprite_StatBG2, ContentsColorTBL.GetColor(9));
				}
			}
        }

        /// <summary>ステータスを初期化する（全非アクティブ）</summary>
        private void Reset()
        {
			// Clears the name and hides both stat roots, so a reused slot shows nothing from its
			// previous set.
			UIUtil.SetLabel(label_SetName, string.Empty, null);

			UIUtil.SetActive(goRootStat1, false);
            UIUtil.SetActive(goRootStat2, false);
        }

        private void SetOption1(EquipSetData _eqSet)
        {
            if (_eqSet != null)
			{
				// The stat root is shown only when this slot's index exists in setDatas. The label
				// is then filled from format 932127 with the stat name and value.
				bool active = (_eqSet.setDatas != null && (int)enum_SetType < _eqSet.setDatas.Count);

                UIUtil.SetActive(goRootStat1, active);

                if (active)
				{
                    EquipSetUnit eqSetUnit = _eqSet.setDatas[(int)enum_SetType];
					UIUtil.SetLabel(label_Stat1, 
					                Manage.Utility.GetStringFormat(932127, new object[] { GetAddStatName(eqSetUnit.addStats.statType), eqSetUnit.addStats.statValue }), null);
                }
            }
        }

        /// <summary>ステータスタイプ名</summary>
        public static string GetAddStatName(AddStatType statType)
        {
            // Maps each bonus stat type to its display text; any type not listed returns an empty
            // string.
            switch (statType)
            {
                case AddStatType.P_Power      : return Manage.Utility.GetString(932110);
                case AddStatType.P_Control    : return Manage.Utility.GetString(932111);
                case AddStatType.P_Movement   : return Manage.Utility.GetString(932112);
                case AddStatType.P_Speed      : return Manage.Utility.GetString(932113);
                case AddStatType.P_Stamina    : return Manage.Utility.GetString(932114);
                case AddStatType.P_Spirits    : return Manage.Utility.GetString(932115);
                case AddStatType.P_Recovery   : return Manage.Utility.GetString(932116);
                case AddStatType.B_Contact    : return Manage.Utility.GetString(932117);
                case AddStatType.B_Power      : return Manage.Utility.GetString(932118);
                case AddStatType.B_BattingEye : return Manage.Utility.GetString(932119);
                case AddStatType.C_Speed      : return Manage.Utility.GetString(932120);
                case AddStatType.C_Defense    : return Manage.Utility.GetString(932121);
                case AddStatType.C_Throw      : return Manage.Utility.GetString(932122);
                case AddStatType.B_AllStat    : return Manage.Utility.GetString(932123);
                case AddStatType.P_AllStat    : return Manage.Utility.GetString(932124);
            }

            return string.Empty;
        }
	}
	/// <summary>
	/// One entry for each bonus slot shown in the row, each with its own enum_SetType index.
	/// </summary>
	public EquipSetStatViewUI[]                     uiSetStatViews      = null;
	//----------------------------------------
	#endregion SerializeField


	#region Variables
	//----------------------------------------
	public List<EquipmentEquipInfoItemUI>           equipInfoItems      { get; private set; }

	private GameObjectPool                          goPool              = null;	//!< GameObjectPool
	//----------------------------------------
	#endregion Variables


	#region UI初期化処理

	public override void Init()
	{
		base.Init();
	}

    /// <summary>
    /// 情報の反映処理
    /// </summary>
    /// <param name="setData">装備セットデータ</param>
    public void Apply(EquipSetData setData)
    {
        // 背景色を設定する
        SetBackImg(setData);

        // 情報を反映する
        SetSetName(setData);
        
        // 設定しているか否かを判定
        SetGradeIcon(setData);

        // セットのステータスを反映する
        SetSetStat(setData);

        // 設定した装備アイコンGridを組む
        SetEquipIconList(setData);
    }
    #endregion

    #region 情報反映

    /// <summary>背景色を設定</summary>
    private void SetBackImg(EquipSetData setData)
    {
        // The colour is fixed; the set data does not affect it.
        UIUtil.SetColor(sprite_BackImg, ContentsColorTBL.GetColor(2));
    }

    /// <summary>装備名を設定</summary>
	private void SetSetName(EquipSetData setData)
    {
        UIUtil.SetLabel(label_SetName, setData.nameNO, null);
    }

    /// <summary>グレードアイコンを設定</summary>
	private void SetGradeIcon(EquipSetData setData)
    {
		// When no grade data is found, the sprite is left as it was, which on a reused row may be
		// the previous set's icon.
		EquipGradeData gradeData = EquipGradeTBL.GetData(setData.equupGrade);

        // グレードアイコンを反映する
		if( null != gradeData ) {
			UIUtil.SetSprite(sprite_GradeIcon, gradeData.gradeIcon, true);
		}
    }

    /// <summary>セットステータスを設定</summary>
    private void SetSetStat(EquipSetData setData)
    {
        // A null or empty array means no stat slots are filled.
        if (uiSetStatViews != null && 0 < uiSetStatViews.Length)
        {
            foreach (var item in uiSetStatViews)
            {
                item.Apply(setData);
            }
        }
    }

    /// <summary>第1装備のアイコンを設定</summary>
    private void SetEquipIconList(EquipSetData setData)
    {
		
        // ポール内の情報をクリアする
        ClearPool();

        // 装備情報を取得
        ItemUnitsEx itemUnits = GetItemTBLDatasBySetEquip(setData.uID);

        // アイテム情報分オブジェクトプールを使用する
        for (int i = 0; i < itemUnits.count; i++)
        {
            // GamoObjectPoolからオブジェクトを取得する
            GameObject itemBox = goPool.AddChild(uiGrid_EquipIcon.gameObject);

            if (null != itemBox)
            {
                EquipmentEquipInfoItemUI itemInfo = itemBox.GetComponent<EquipmentEquipInfoItemUI>();

                if (null != itemInfo)
				{
					// Init runs before Apply on every pooled icon, including reused ones. Each
					// icon shows a fresh EquipBase built with 0 and the item's ID.
					itemInfo.Init();

                    ItemUnitEx itemData = itemUnits.At(i);
                    itemInfo.Apply(new EquipBase(0, itemData.itemID));

                    equipInfoItems.Add(itemInfo);
                }
            }
            // Repositions after each icon, in the same way as the set box grid.
            uiGrid_EquipIcon.Reposition();
		}
    }


	// 装備品情報をID順に見取得する
	private ItemUnitsEx GetItemTBLDatasBySetEquip(int setID)
	{
		// Builds one unit per equipment type that belongs to the set, using table order.
		ItemUnitsEx units = new ItemUnitsEx();

		// 表示予定データのリストを取得
		List<ItemTBLData> expupList = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.PlayerEquip);

		if (expupList != null && 0 < expupList.Count)
		{
			List<int> isRegists = new List<int>();

			// PlayerEquipTblに登録してある情報をX子に当てる
			foreach (ItemTBLData item in expupList)
			{
				// 装備TBLデータを取得
				PlayerEquipData	peData = EquipListTBL.GetData(item.itemEffectValue);

				// 装備指定Tbl存在したら装備指定TblにセットIDがあるかどうか判定する
				if( null != peData && peData.setID == setID && !isRegists.Contains(peData.equipType)) {
					// データに一致するのが存在したら情報を格納する
					ItemUnitEx itemData = new ItemUnitEx(item.uID, 1);

					if (itemData.isValid) {
						units.Add(itemData);

						isRegists.Add(peData.equipType);
					}
				}
			}
		}

		return units;
	}

    #endregion

    #region SharedFunction

    /// <summary>ポール内の情報をクリアして再初期化化</summary>
    private void ClearPool()
    {
        // The pool is built on first use, because this row has no setup step of its own before
        // Apply.
        if (null == goPool) {
            goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(goPrefab)), 11, 11);	//!< GameObjectPool構築
        }
            
        // When any children were returned to the pool, the icon grid is flagged to lay itself out
        // again.
        if( goPool.Remove( uiGrid_EquipIcon.gameObject ) ) {
            uiGrid_EquipIcon.repositionNow = true;
        }
		if (equipInfoItems == null)
        {
             equipInfoItems = new List<EquipmentEquipInfoItemUI>();
        }
		equipInfoItems.Clear();
    }
    #endregion
}
