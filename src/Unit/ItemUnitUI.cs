/*
 * Builds an item cell from an item icon, a name label and a background, and drives an optional
 * tooltip. The static Apply helpers find or add an ItemUnitUI under a parent. They set its display
 * options, tooltip and icon prefab, then fill it from an ItemUnit and attach the click handler.
 * InitItemIcon creates the ItemIconUI from a prefab when none is wired. It then hooks the icon's
 * show, hide and click callbacks back to this object, so those events open or close the tooltip or
 * raise onClick. Viewer controls how the name and background look and how long the tooltip stays.
 */
using System;
using UnityEngine;

namespace Unit
{
    //------------------------------------------
    /// <summary>
    /// アイテムユニット.
    /// </summary>
    public class ItemUnitUI : UIBase
    {
        //------------------------------
        /// <summary>
        /// 表示を調整する構造体.
        /// </summary>
        [System.Serializable]
        public struct Viewer
        {
            /// <summary>説明文には値のみ表示</summary>
            public bool isOnlyValue;
            /// <summary>背景を有効にする</summary>
            public bool isActiveBG;
            /// <summary>ツールチップを表示する時間</summary>
            public float tipShowTime;

            //------------------------------
            public Viewer(bool isOnlyValue, bool isActiveBG = false, float tipShowTime = 0)
            {
                this.isOnlyValue = isOnlyValue;
                this.isActiveBG = isActiveBG;
                this.tipShowTime = tipShowTime;
            }
            /// <summary>
            /// These shorthand constructors leave the background off. The last one also clears
            /// isOnlyValue.
            /// </summary>
            public Viewer(bool isOnlyValue, float tipShowTime) : this(isOnlyValue, false, tipShowTime)
            {}
            public Viewer(float tipShowTime) : this(false, false, tipShowTime)
            {}
        }

        /// <summary>
        /// アイテムツールチップ.
        /// </summary>
        public interface ToolTip
        {
            /// <summary>ツールチップの表示</summary>
            void Show(ItemUnit item, GameObject go, float showTime = float.MaxValue);
            void Hide();

        }

        //------------------------------
        [SerializeField] GameObject root_ItemIcon;
        [SerializeField] UIResc item_IconPrefab = new UIResc();
        [SerializeField] Unit.ItemIconUI unit_ItemIcon;

        [SerializeField] UILabel    label_ItemName;
        [SerializeField] UISprite   sprite_Backgroud;

        /// <summary>
        /// A default Viewer has tipShowTime 0, and OnShowToolTip passes that on as 0 rather than
        /// replacing it.
        /// </summary>
        [SerializeField] Viewer     item_Viewer = new Viewer();
        ToolTip    item_ToolTip;

        /// <summary>
        /// Starts as an empty ItemUnit, so the tooltip has an item to show even before the first
        /// Apply.
        /// </summary>
        ItemUnit  item_Unit = new ItemUnit();

        // プロパティ
        public EquipBase equipBase { get; private set; }

        /// <summary>
        /// タッチを通知するデリゲート.
        /// </summary>
        public Action onClick;


        /// <summary>
        /// Returns the ItemUnitUI found under root, or adds one to root and lets it find its
        /// widgets. In either case it is then shown or hidden as asked. Returns null only when
        /// adding fails.
        /// </summary>
        public static ItemUnitUI Active(GameObject root, bool active = true)
        {
            ItemUnitUI unit = GameObjectUtil.FindChildInComponent<ItemUnitUI>(root.transform);

            if(null == unit)
            {
                unit = root.AddComponent<ItemUnitUI>();

                if(null != unit)
                {
                    unit.FindUIs();
                }

                if(null == unit)
                {
                    Debug.LogError("[UI] Unit.ItemUnitUI active failed!");
                    return null;
                }
            }

            if(null != unit)
            {
                unit.SetActive(active);
            }

            return unit;
        }

        public static ItemUnitUI Apply(GameObject goParent, ItemUnit item, Action onClick = null)
        {
            ItemUnitUI ui = Active(goParent);

            if(null != ui)
            {
                ui.Apply(item);
                ui.onClick = onClick;
            }

            return ui;
        }

        /// <summary>
        /// The viewer must be set before Apply, because Apply reads it for the name and background.
        /// SetToolTip reruns InitItemIcon so the icon's collider follows the new tooltip.
        /// </summary>
        public static ItemUnitUI Apply(GameObject goParent, ItemUnit item, Viewer viewer, ToolTip tooltip = null, Action onClick = null)
        {
            ItemUnitUI ui = Active(goParent);

            if(null != ui)
            {
                ui.SetViewer(viewer);
                ui.SetToolTip(tooltip);

                ui.Apply(item);
                // onClick is replaced on every call, so passing null clears a handler left by an
                // earlier Apply.
                ui.onClick = onClick;
            }

            return ui;
        }

        public static ItemUnitUI Apply(GameObject goParent, ItemUnit item, Viewer viewer, UIResc icon, ToolTip tooltip = null, Action onClick = null)
        {
            ItemUnitUI ui = Active(goParent);

            if(null != ui)
            {
                ui.SetViewer(viewer);
                ui.SetToolTip(tooltip);
                ui.SetItemIconPrefab(icon);

                ui.Apply(item);
                ui.onClick = onClick;
            }

            return ui;
        }

        /// <summary>
        /// Wraps the equipment in a new ItemUnit and goes through the prefab overload.
        /// </summary>
        public static ItemUnitUI Apply(GameObject goParent, EquipBase equipBase, Viewer viewer, UIResc icon, ToolTip tooltip = null, Action onClick = null)
        {
            return Apply(goParent, new ItemUnit(equipBase), viewer, icon, tooltip, onClick);
        }

        //==========
        void Awake()
        {
            InitItemIcon();
        }

        void InitItemIcon()
        {
            // An icon is built only when none exists, a root is set and the prefab is valid. So
            // the repeated calls from Awake, FindUIs, SetToolTip and SetItemIconPrefab create at
            // most one icon.
            if (null == unit_ItemIcon && null != root_ItemIcon && item_IconPrefab.isValid)
            {
                unit_ItemIcon = MakeUI<ItemIconUI>(this.root_ItemIcon, item_IconPrefab);
            }

            if (null != unit_ItemIcon)
            {
                unit_ItemIcon.onActive = OnShowToolTip;
                unit_ItemIcon.onBreak = OnHideToolTip;
                unit_ItemIcon.onClick = OnClickItem;
                // The callbacks are reassigned on every call, and the icon's collider is enabled
                // only while a tooltip is set.
                unit_ItemIcon.SetCollider((null != item_ToolTip ? true : false));
            }
        }

        //=========================
        /// <summary>
        /// UI群を取得する.
        /// </summary>
        public void  FindUIs()
		{
			if(null == root_ItemIcon)
			{
				root_ItemIcon = GameObjectUtil.FindChildByName(this.gameObject, "Root_ItemIcon");

				if(null == root_ItemIcon)
				{
					// If there is no child named Root_ItemIcon, the icon is built directly under
					// this object.
					root_ItemIcon = this.gameObject;
				}
			}

			if(null == this.label_ItemName)
			{
				this.label_ItemName = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_ItemName");
				if(null == this.label_ItemName)
				{	// 名前が違ったら適当に.
					this.label_ItemName = GameObjectUtil.FindChildInComponent<UILabel>(this.transform);
				}
			}

            if (null == this.sprite_Backgroud)
            {
                this.sprite_Backgroud = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_BG");
                if(null == this.sprite_Backgroud)
                {
                    this.sprite_Backgroud = GameObjectUtil.FindChildInComponent<UISprite>(this.transform);
                }
            }

            InitItemIcon();
		}

        public void SetViewer(Viewer viewer)
        {
            this.item_Viewer = viewer;
        }

        public void SetToolTip(ToolTip tooltip = null, bool isForce = false)
        {
            // Skipped when the tooltip is unchanged, unless isForce asks to redo the icon wiring
            // anyway.
            if (isForce || item_ToolTip != tooltip)
            {
                this.item_ToolTip = tooltip;
                InitItemIcon();
            }
        }

        public void SetItemIconPrefab(UIResc resc, bool isReload = false)
        {
            this.item_IconPrefab = resc;

            // On reload, the old icon is detached and hidden (not destroyed here) and its
            // reference is dropped, so InitItemIcon builds a new one from the new prefab. Without
            // isReload, an existing icon is kept, and the new prefab is used only once no icon
            // exists.
            if (isReload && null != unit_ItemIcon)
            {
                unit_ItemIcon.transform.parent = null;
                unit_ItemIcon.SetActive(false);
                unit_ItemIcon = null;
            }

            InitItemIcon();
        }

        //=========================
        /// <summary>
        /// 適用する.
        /// </summary>
        /// <param name="item">アイテム.</param>
        public void Apply(ItemUnit item, bool enableOption = false)
        {
            this.item_Unit = item;

            if (unit_ItemIcon != null)
			{
				// enableOption decides whether the icon's option panels are shown.
				unit_ItemIcon.Apply(this.item_Unit.itemID, enableOption);
			}

            UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(this.item_Unit, !item_Viewer.isOnlyValue));
            UIUtil.SetActive(sprite_Backgroud, item_Viewer.isActiveBG);
        }

        public void OnShowToolTip(GameObject goTipRoot)
        {
            if (item_ToolTip != null)
            {
                // A negative tipShowTime becomes float.MaxValue. For example, -1 is passed as
                // float.MaxValue, while 2.5 is passed as 2.5 and 0 as 0. The anchor falls back to
                // this object when the icon gives none.
                item_ToolTip.Show(item_Unit, (null != goTipRoot) ? goTipRoot : this.gameObject, (0 <= item_Viewer.tipShowTime)? item_Viewer.tipShowTime : float.MaxValue);
            }
        }

        public void OnHideToolTip()
        {
            if(item_ToolTip != null)
            {
                item_ToolTip.Hide();
            }
        }

        void OnClickItem()
        {
            if(null != onClick)
            {
                onClick();
            }
        }

        /// <summary>
        /// label_ItemName is used without a null check, so it must be wired or found by FindUIs
        /// first. ActiveName has the same requirement.
        /// </summary>
        public void SetStringColor(Color _color)
        {
            label_ItemName.color = _color;
        }

        public void ActiveName(bool bActive)
        {
            label_ItemName.gameObject.SetActive(bActive);
        }
    }
}
