/*
 * Fills a simple item slot with an item's name, its icon and an optional background. FindUIs finds
 * these widgets among the children, first by fixed name and then by type. The static ApplyItem
 * helpers accept any GameObject or MonoBehaviour. They reuse an ItemSlotUI found under it, or add
 * one to it and run FindUIs. They then call an instance Apply, either with an item id and count
 * resolved through Manage.Utility or with an icon name and display text.
 */
using UnityEngine;

/// <summary>
/// アイテム枠.
/// </summary>
namespace Unit
{
	/// <summary>
	/// アイテム枠操作.
	/// </summary>
	[System.Serializable]
	public class ItemSlotUI : UIBase
	{
		//==================================================
		// メンバー変数.
		[SerializeField] private UILabel    label_Name;    // アイテム名
		[SerializeField] private UITexture  texture_Icon;  // アイテムアイコン
		[SerializeField] private UISprite   spriteBG;


		//==================================================
        /// <summary>
        /// ボタンUI群取得する.
        /// </summary>
        public void FindUIs()
		{
            // アイテム名
            label_Name = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_ItemName");
            // If no child is named Label_ItemName, this falls back to the first UILabel found
            // under this transform. The icon and background below use the same fallback.
            if (null == label_Name)
			{	// 名前が違ったら適当に.
				label_Name = GameObjectUtil.FindChildInComponent<UILabel>(this.transform);
			}
			// アイテムアイコン
			texture_Icon = GameObjectUtil.FindChildComponentByName<UITexture>(this.transform, "Texture_ItemIcon");
            if (null == texture_Icon)
			{	// 名前が違ったら適当に.
				texture_Icon = GameObjectUtil.FindChildInComponent<UITexture>(this.transform);
			}
			// 背景
			this.spriteBG = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_BG");
			if(null == this.spriteBG)
			{	// 名前が違ったら適当に.
				this.spriteBG = GameObjectUtil.FindChildInComponent<UISprite>(this.transform);
			}
		}

		/// <summary>
		/// 適用する
		/// </summary>
		/// <param name="uID">アイテムID</param>
		/// <param name="count">所持数</param>
		/// <param name="bNameMark">強化、錬成表示</param>
		public void Apply(int uID, long count, bool bNameMark, bool bShowBG = false)
		{
			// Manage.Utility builds the displayed name from the id and count, and bNameMark is
			// passed through to it.
			UIUtil.SetLabel(this.label_Name, Manage.Utility.GetItemName(uID, count, bNameMark));
			UIUtil.SetTexture(this.texture_Icon, Manage.Utility.GetItemIcon(uID));
			// The background is switched on every call, so the default false hides a background
			// shown by an earlier call.
			if(null != this.spriteBG)
			{
				this.spriteBG.gameObject.SetActive(bShowBG);
			}
		}
        /// <summary>
        /// 適用する
        /// </summary>
        /// <param name="item">アイテム情報</param>
        /// <param name="bNameMark">強化、錬成表示</param>
        public void Apply(ItemUnitEx item, bool bNameMark, bool bShowBG = false)
        {
            Apply(item.itemID, item.itemCount, bNameMark, bShowBG);
        }

        public void Apply(string szIcon, string szName, bool bNameMark, bool bShowBG = false)
        {
            UIUtil.SetLabel(this.label_Name, szName);
            UIUtil.SetTexture(this.texture_Icon, Manage.Utility.GetItemIcon(szIcon));
            if(null != this.spriteBG)
            {
                this.spriteBG.gameObject.SetActive(bShowBG);
            }
        }

        /// <summary>
        /// Returns false only when no slot exists and adding one fails; otherwise it fills the slot
        /// and returns true. A newly added slot runs FindUIs before use, because its widget fields
        /// start out empty.
        /// </summary>
        public static bool ApplyItem(GameObject root, int uID, long count = 0, bool bNameMark = true, bool bShowBG = false)
        {
            ItemSlotUI slot = GameObjectUtil.FindChildInComponent<ItemSlotUI>(root.transform);

            if(null == slot)
            {
                slot = root.AddComponent<ItemSlotUI>();

                if(null != slot)
                {
                    slot.FindUIs();
                }

                if(null == slot)
                {
                    Debug.LogErrorFormat("[ItemSlotUI] apply({0},{1}) is failed", uID, count);
                    return false;
                }
            }

            slot.Apply(new ItemUnitEx(uID, count), bNameMark, bShowBG);
            return true;
        }

        /// <summary>
        /// A null MonoBehaviour returns false before its gameObject is read. The int count widens
        /// to long for the GameObject overload.
        /// </summary>
        public static bool ApplyItem(MonoBehaviour root, int uID, int count = 0, bool bNameMark = true, bool bShowBG = false)
        {
            if(null == root)
            {
                return false;
            }
            return ApplyItem(root.gameObject, uID, count, bNameMark, bShowBG);
        }

        /// <summary>
        /// Takes the id and count from item. item must not be null, because its fields are read
        /// directly.
        /// </summary>
        public static bool ApplyItem(GameObject root, ItemUnitEx item, bool bNameMark, bool bShowBG = false)
        {
            return ApplyItem(root, item.itemID, item.itemCount, bNameMark, bShowBG);
        }

        public static bool ApplyItem(MonoBehaviour root, ItemUnitEx item, bool bNameMark, bool bShowBG = false)
        {
            if(null == root)
            {
                return false;
            }
            return ApplyItem(root.gameObject, item.itemID, item.itemCount, bNameMark, bShowBG);
        }

        /// <summary>
        /// Uses the same search-or-add steps as the id version, but the failure log names the icon
        /// and the name instead.
        /// </summary>
        public static bool ApplyItem(GameObject root, string szIcon, string szName = null, bool bNameMark = true, bool bShowBG = false)
        {
            ItemSlotUI slot = GameObjectUtil.FindChildInComponent<ItemSlotUI>(root.transform);

            if(null == slot)
            {
                slot = root.AddComponent<ItemSlotUI>();

                if(null != slot)
                {
                    slot.FindUIs();
                }
            }

            if(null != slot)
            {
                slot.Apply(szIcon, szName, bNameMark, bShowBG);
                return true;
            }

            Debug.LogErrorFormat("[ItemSlotUI] apply({0},{1}) is failed", szIcon, szName);
            return false;
        }

        public static bool ApplyItem(MonoBehaviour root, string szIcon, string szName = null, bool bNameMark = true, bool bShowBG = false)
        {
            if(null == root)
            {
                return false;
            }
            return ApplyItem(root.gameObject, szIcon, szName, bNameMark, bShowBG);
        }
    }
}
