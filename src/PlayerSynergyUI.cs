/*
 * Pairs a synergy list with a detail panel for one roster. Init wires the list's click callback to
 * OnClick_SynergyItem. Apply stores the roster number, resets the filter to 0 and refreshes the
 * detail panel, then asks the list to fill itself for that roster and filter. The detail panel
 * reads the current selection back from the list instead of using the clicked argument.
 */
using UnityEngine;

public class PlayerSynergyUI : UIBase
{
	[SerializeField]
	private SynergyListUI uiSynergyList;
	[SerializeField]
	private SynergyDetailInfoUI uiSynergyDetail;
	public SynergyData selSynergyData
	{
		get
		{
			return (!(null != this.uiSynergyList)) ? null : this.uiSynergyList.selSynergyData;
		}
	}

	public int rosterNo
	{
		get;
		private set;
	}

	public int curfilter
	{
		get
		{
			return (!(null != this.uiSynergyList)) ? 0 : this.uiSynergyList.curfilter;
		}
	}

	public bool isInitialize
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
		if (null != this.uiSynergyList)
		{
			this.uiSynergyList.Init();
			this.uiSynergyList.onClickSynergy = new dgOnClickSynergy(this.OnClick_SynergyItem);
		}
		if (null != this.uiSynergyDetail)
		{
			this.uiSynergyDetail.Init();
		}
		this.isInitialize = true;
	}

	public void Apply(int _rosterNo)
	{
		this.rosterNo = _rosterNo;
		this.Reset();
		this.uiSynergyList.Apply(this.rosterNo, this.curfilter);
	}

	public void SetFilter(int filterID)
	{
		if (null != this.uiSynergyList)
		{
			this.uiSynergyList.SetFilter(filterID);
		}
	}

	private void SetStaticUI()
	{
	}

	private void Reset()
	{
		this.SetFilter(0);
		this.OnClick_SynergyItem(null);
	}

	private void OnClick_SynergyItem(SynergyData data)
	{
		// The data argument is not used: selSynergyData is read from the list, so the panel shows
		// the list's current selection, or its empty state when that is null.
		this.uiSynergyDetail.Apply(this.rosterNo, this.selSynergyData);
	}
}
