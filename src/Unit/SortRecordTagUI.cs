using System;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A sort tag over a record column: a click asks to sort by its record; the selected tag shows
	/// the sort direction.
	/// </summary>
	public class SortRecordTagUI : MonoBehaviour
	{
		public UnitEnum.PlayerRecord recType;
		[SerializeField] GameObject go_Select = null;
		[SerializeField] GameObject go_Lesser = null;

		public Action<UnitEnum.PlayerRecord, SortRecordTagUI> onClickSortTag;

		public bool isSelect { get; private set; }
		public bool isLesser { get; private set; }

		public void Init()
		{
			Apply(false, false);
		}

		public void Apply(bool select, bool lesser)
		{
			isSelect = select;
			isLesser = lesser;
			UIUtil.SetActive(go_Select, select);
			UIUtil.SetActive(go_Lesser, select && lesser);
		}

		/// <summary>
		/// Names the column and the record it sorts by.
		/// </summary>
		public void Apply(UnitEnum.PlayerRecord type, string name)
		{
			recType = type;
			UIUtil.SetLabel(GetComponentInChildren<UILabel>(), name);
		}

		public void Apply(UnitEnum.PlayerRecord type, string name, bool select, bool lesser)
		{
			Apply(type, name);
			Apply(select, lesser);
		}

		public void OnClick()
		{
			if (onClickSortTag != null) onClickSortTag(recType, this);
		}
	}
}
