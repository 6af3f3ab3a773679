/*
 * Draws an item's icon and up to three option panels, and passes touch events on to its owner.
 * Apply looks up the item's table data and sets the icon texture. If all three option panels are
 * wired, it then shows either the single equipment-grade panel for player equipment or the top and
 * bottom option panels for other items. OnActive, OnBreak and OnClickItem forward to the onActive,
 * onBreak and onClick delegates when those are set.
 */
using UnityEngine;
using System;


// アイテム.アイコン.
namespace Unit
{
    //==========================================
    /// <summary>
    /// アイテム.アイコン.
    /// </summary>
    public class ItemIconUI : UIBase
    {
        /// <summary>
        /// One option panel: a background sprite, a type label and a value label, all under a root
        /// that can be shown or hidden.
        /// </summary>
        [System.Serializable]
        public class Option
        {
            [SerializeField] private GameObject root;
            [SerializeField] private UISprite sprite_BG;
            [SerializeField] private UILabel  label_Type;
            [SerializeField] private UILabel  label_Value;

            public void SetActive(bool active)
            {
                UIUtil.SetActive(this.root, active);
            }

            /// <summary>
            /// Works like Apply, except that the background is set through
            /// Equip.Utility.SetEquipGrade with an equipment grade icon name.
            /// </summary>
            public void ApplyEquip(string bg, string optionType, string value)
            {
                Equip.Utility.SetEquipGrade(this.sprite_BG, (CheckEmpty(bg)) ? string.Empty : bg, false);
                UIUtil.SetLabel(this.label_Type,  (CheckEmpty(optionType)) ? string.Empty : optionType, null);
                UIUtil.SetLabel(this.label_Value, (CheckEmpty(value))      ? string.Empty : value,      null);
            }

            public void Apply(string bg, string optionType, string value)
            {
                UIUtil.SetSprite(this.sprite_BG, (CheckEmpty(bg)) ? string.Empty : bg, false);
                UIUtil.SetLabel(this.label_Type,  (CheckEmpty(optionType)) ? string.Empty : optionType, null);
                UIUtil.SetLabel(this.label_Value, (CheckEmpty(value))      ? string.Empty : value,      null);
            }

            /// <summary>
            /// A value of exactly "0" means the field is unused and is shown as an empty string.
            /// Any other value, including null, is passed on unchanged.
            /// </summary>
            private bool CheckEmpty(string data)
            {
                return (0 == string.Compare("0", data)) ? true : false;
            }
        }

        //------------------------------
        private const int OPTION_TOP    = 0;
        /// <summary>
        /// These are indexes into option: 0 is top, 1 is bottom and 2 is equipment. MAX is the
        /// number of entries Apply requires.
        /// </summary>
        private const int OPTION_BOTTOM = 1;
        private const int OPTION_EQUIP  = 2;
        
        private const int MAX = 3;
        //---


        [SerializeField] private UITexture texture_Icon;
        [SerializeField] private Option[] option;
        [SerializeField] private GameObject goTipRoot;
        [SerializeField] private Collider collider;


        public Action<GameObject> onActive;
        public Action onBreak;
        public Action onClick;

        /// <summary>
        /// An id with no table data makes the next overload return without changing anything.
        /// </summary>
        public void Apply(int itemID, bool optionEnable=false)
        {
            Apply(Manage.Utility.GetItemData(itemID), optionEnable);
        }

        public void Apply(ItemTBLData tblData, bool optionEnable)
        {
            if (null == tblData)
                return;

            Apply_Texture(tblData.uID);

            // With fewer than three option entries, only the icon is updated and the panels are
            // left as they were.
            if(null == this.option || MAX > this.option.Length)
                return;

            // Only items whose filter is Equip and whose effect category is PlayerEquip count as
            // equipment here.
            if(Check_EquipItem(tblData))
            {
                // All three panels are set on every call, so a panel left visible by an earlier
                // item gets hidden.
                Active_Option(OPTION_TOP,    false);
                Active_Option(OPTION_BOTTOM, false);
                Active_Option(OPTION_EQUIP, optionEnable);

                Apply_Option(OPTION_EQUIP, tblData);
            }
            else
            {
                Active_Option(OPTION_EQUIP, false);

                Active_Option(OPTION_TOP,    optionEnable);
                Apply_Option(OPTION_TOP, tblData);

                Active_Option(OPTION_BOTTOM, optionEnable);
                Apply_Option(OPTION_BOTTOM, tblData);
            }
        }

        private void Apply_Texture(int itemID)
        {
            UIUtil.SetTexture(this.texture_Icon, Manage.Utility.GetItemIcon(itemID), false);
        }

        private bool Check_EquipItem(ItemTBLData tblData)
        {
            return (ITEM_FILTER.Equip == tblData.filter && ITEM_EFFECT_CATEGORY.PlayerEquip == tblData.effectCategory) ? true : false;
        }

        private void Active_Option(int type, bool active)
        {
            if (null != this.option[type])
            {
                this.option[type].SetActive(active);
            }
        }

        private void Apply_Option(int type, ItemTBLData tblData)
        {
            switch (type)
            {
            case OPTION_TOP:    if (null != this.option[type]) this.option[type].Apply(tblData.optionTop.image,    tblData.optionTop.type,    tblData.optionTop.value); break;
            case OPTION_BOTTOM: if (null != this.option[type]) this.option[type].Apply(tblData.optionBottom.image, tblData.optionBottom.type, tblData.optionBottom.value); break;
            case OPTION_EQUIP:  if (null != this.option[type]) this.option[type].ApplyEquip(Manage.Utility.GetEquipGradeIconName(tblData), null, null); break;
            }
        }

        public void OnActive()
        {
            if (null != this.onActive)
            {
                // The tooltip anchor is goTipRoot when it is set, and this object otherwise.
                this.onActive(null != this.goTipRoot ? this.goTipRoot : base.gameObject);
            }
        }

        public void OnBreak()
        {
            if(null != this.onBreak)
            {
                this.onBreak();
            }
        }

        public void OnClickItem()
        {
            if(null != this.onClick)
            {
                this.onClick();
            }
        }

        public void SetCollider(bool enable)
        {
            if(null != this.collider)
            {
                this.collider.enabled = enable;
            }
        }
    }
}
