/*
 * Lists extra player stats as rows, each pairing a stat type with a name label and a value label
 * set in the inspector. Init fills the names once. ApplyStatValue and ClearStatValue later rewrite
 * only the value labels.
 */
using UnityEngine;

/// <summary>
/// File : AddStatViewUI.cs
/// Desc : 추가 스탯 보기 UI
/// </summary>

//*-----------------------------------------------------------------------------
namespace Unit
{ 
    public class AddStatViewUI : UIBase
    {
		[SerializeField]
		AddStatUI[] uiAddStats = null;


		public override void Init()
		{
			base.Init();
		
			ApplyStatName();
		}

		public override void Clear ()
		{
			base.Clear ();
		}

		#region UISET
		public void ApplyStatName()
		{
			foreach (AddStatUI stat in uiAddStats)
			{
				if (null != stat.uiStatName)
				{
					stat.uiStatName.text = Manage.Utility.GetAddStatName(stat.statType);
				}
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void ApplyStatValue(int[] addStat)
		{
			foreach (AddStatUI stat in uiAddStats)
			{
				if (null != stat.uiStatValue)
				{
					// addStat is indexed by each row's stat type cast to int, so it must be long
					// enough for every type used in the rows. A value of 5 shows as +5.
					stat.uiStatValue.text = string.Format("+{0}", addStat[(int)stat.statType]);
				}
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void ClearStatValue()
		{
			foreach (AddStatUI stat in uiAddStats)
			{
				if (null != stat.uiStatValue)
				{
					stat.uiStatValue.text = "-";
				}
			}
		}
		#endregion

		[System.Serializable]
		public class AddStatUI
		{
			public PlayerAddStat statType;
			public UILabel uiStatName;
			public UILabel uiStatValue;
		}
    };
};
