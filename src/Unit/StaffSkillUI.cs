/*
 * Shows one staff skill from a StaffSkillListData row. The row is passed in directly or looked up
 * in StaffSkillListTBL by its ID. Apply fills every label and sprite in turn. When the row is
 * null, each text label shows "-" while the icon and image sprites keep what they had.
 */
namespace Unit
{
	using UnityEngine;
	using UnitEnum;

	//####################################################################
	// STAFF SKILL UI
	//####################################################################
	[System.Serializable]
	public class StaffSkillUI : UIBase
	{
		public UISprite		sprite_StaffSkillIcon		= null;
		public UISprite		sprite_StaffSkillImage		= null;
		public UILabel		label_SkillName				= null;
		public UILabel		label_SkillLevel			= null;
		public UILabel		label_SkillDesc				= null;
		public UILabel		label_SkillSimpleDesc		= null;
		public UILabel		label_UseSkillPoint			= null;

		public void Apply(int uID)
		{
			// A missing ID gives a null row, which Apply turns into "-" labels.
			StaffSkillListData data = StaffSkillListTBL.GetData(uID);
			Apply(data);
		}

		public void Apply(StaffSkillListData data)
		{
			SetSkillName(data);
			SetSkillDesc(data);
			SetSkillSimpleDesc(data);
			SetSkillLevel(data);
			SetSkillPoint(data);
			SetSkillIcon(data);
			SetSkillImage(data);
		}


		//-----------------------------------------------------
		private void SetSkillLevel(StaffSkillListData data)
		{
			UIUtil.SetLabel(label_SkillLevel, GetSkillLevel(data));
		}
		private string GetSkillLevel(StaffSkillListData data)
		{
			if(null != data)
			{
				// For example, level 3 shows "Lv.3".
				return string.Format("Lv.{0}", data.level);
			}
			return "-";
		}


		//-----------------------------------------------------
		private void SetSkillName(StaffSkillListData data)
		{
			UIUtil.SetLabel(label_SkillName, GetSkillName(data));
		}
		private string GetSkillName(StaffSkillListData data)
		{
			if(null != data)
			{
				// Name, description and simple description hold string table IDs, which are
				// resolved through Manage.Utility.GetString.
				return Manage.Utility.GetString(data.nameID);
			}
			return "-";
		}


		//-----------------------------------------------------
		private void SetSkillDesc(StaffSkillListData data)
		{
			UIUtil.SetLabel(label_SkillDesc, GetSkillDesc(data));
		}
		private string GetSkillDesc(StaffSkillListData data)
		{
			if(null != data)
			{
				return Manage.Utility.GetString(data.effectID);
			}
			return "-";
		}


		//-----------------------------------------------------
		private void SetSkillPoint(StaffSkillListData data)
		{
			UIUtil.SetLabel(label_UseSkillPoint, GetSkillPoint(data));
		}
		private string GetSkillPoint(StaffSkillListData data)
		{
			if(null != data)
			{
				// The point cost gets a "P" suffix, so a cost of 5 shows "5P".
				return string.Format("{0}P", data.usePoint);
			}
			return "-";
		}


		//-----------------------------------------------------
		private void SetSkillIcon(StaffSkillListData data)
		{
			// The icon is only set for a real row; the "-" fallback in GetSkillIcon is not reached
			// from here.
			if(null != data)
			{
				StaffCard.Utility.SetSkillIcon(sprite_StaffSkillIcon, GetSkillIcon(data));
			}
		}
		private string GetSkillIcon(StaffSkillListData data)
		{
			return null != data ? data.skillIconName : "-";
		}


		//-----------------------------------------------------
		private void SetSkillImage(StaffSkillListData data)
		{
			if(null != data)
			{
				// The skill image uses the same SetSkillIcon helper as the icon, with the row's
				// image name.
				StaffCard.Utility.SetSkillIcon(sprite_StaffSkillImage, null != data ? data.skillImageName : "-");
			}
		}

		//-----------------------------------------------------
		private void SetSkillSimpleDesc(StaffSkillListData data)
		{
			UIUtil.SetLabel(label_SkillSimpleDesc, GetSkillSimpleDesc(data));
		}
		private string GetSkillSimpleDesc(StaffSkillListData data)
		{
			if(null != data)
			{
				return Manage.Utility.GetString(data.simpleEffID);
			}
			return "-";
		}
	}
}
