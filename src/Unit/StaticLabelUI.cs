/*
 * Sets fixed labels from serialized numbers: each item pairs a label with a number that is passed
 * to UIUtil.SetLabel. All items are applied in Start. The static Apply can change one item's
 * number later; it stores the number, so a later Apply() redraws it.
 */
using UnityEngine;

namespace Unit
{
	public class StaticLabelUI : UIBase
	{
		[System.Serializable]
		public class StaticLabelItem
		{
			[SerializeField]private int No;
			[SerializeField]private UILabel labelText;

			public void Apply()
			{
				UIUtil.SetLabel(labelText, No);
			}

			public void Apply(int No)
			{
				this.No = No;
				this.Apply();
			}
		}

		//---------------------------------
		[SerializeField] StaticLabelItem[] labelStatics;
		public StaticLabelUI()
		{
			
		}

		public void Start()
		{
		    Apply();
		}

		public void Apply()
		{
			if (labelStatics == null) return;

			foreach (var label in labelStatics)
			{
				label.Apply();
			}
		}

		public static void Apply(StaticLabelUI target, int idx, int No)
		{
			if (target != null && target.labelStatics != null)
			{
				// Calls with a null target, no items, or an index at or past the end do nothing.
				if (target.labelStatics.Length <= idx) return;

				target.labelStatics[idx].Apply(No);
			}
		}
	}
}
