using UnityEngine;

/// <summary>
/// File : ClubBuffIconUI.cs
/// Desc : 구단 버프 아이콘
/// </summary>

//*-----------------------------------------------------------------------------
namespace Unit
{
	/// <summary>
	/// One club buff shown as an item icon plus a percentage.
	/// </summary>
	public class ClubBuffIconUI : UIBase
	{
		[SerializeField]
		private UITexture		texture_Icon;

		[SerializeField]
		private UILabel			label_Desc;

		private	ClubBuffData	clubBuffdata;


		/// <summary>
		/// 구단 버프 셋팅
		/// </summary>
		public void Apply(ClubBuffData data)
		{
			// The data is stored first, because both helpers read it; they do not null-check it.
			clubBuffdata = data;

			// 아이콘 이미지 변경
			SetTexture();

			// 버프 수치 변경
			SetDesc();
		}

		/// <summary>
		/// 버프 아이템 이미지 셋팅
		/// </summary>
		private void SetTexture()
		{
			if (null == texture_Icon)
			{
				return;
			}

			ItemTBLData data = ItemTBL.GetData(clubBuffdata.itemUID);
			
			// When the item ID is not in the table, the old icon stays.
			if(null != data)
			{
				Texture2D texture = AssetLoader.LoadAsset<Texture2D>("Texture/Club/Emblem", data.itemIcon);
				UIUtil.SetTexture(texture_Icon, texture);
			}
		}

		/// <summary>
		/// 버프 수치 셋팅
		/// </summary>
		private void SetDesc()
		{
			if (null == label_Desc)
			{
				return;
			}

			// The value is shown as a percent; for example 5 becomes "5%".
			string desc = string.Format("{0}%", clubBuffdata.buffValue.ToString());
			UIUtil.SetLabel(label_Desc, desc);
		}
	}
}
