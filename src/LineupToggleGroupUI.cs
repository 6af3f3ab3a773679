/*
 * A serializable group of pitcher, batter and DH toggles embedded in another UI rather than a
 * component of its own. Init writes the static labels once. Apply sets the type toggles from a
 * LineupBoxSetInfo and shows the DH pair only for the batter type when Config.isWithoutDH is true.
 */
using UnityEngine;
using System;

[Serializable]
public class LineupToggleGroupUI {

	[SerializeField] private UIToggle							toggle_Pitcher;
	[SerializeField] private UIToggle							toggle_Batter;
	[SerializeField] private UIToggle							toggle_DHo;
	[SerializeField] private UIToggle							toggle_DHx;


	public void Init()
	{
		SetStaticUI();
	}

	public void Apply(LineupBoxSetInfo setInfo)
	{
		toggle_Pitcher.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher);
		toggle_Batter.value = (setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter);
		UIUtil.SetActive(toggle_DHo, ((setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter) && (Config.isWithoutDH)));
		UIUtil.SetActive(toggle_DHx, ((setInfo.lineupType == LineupBoxSetInfo.LineupType.Batter) && (Config.isWithoutDH)));
		SetToggleDH(setInfo.isDH);
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(toggle_Pitcher.transform, "Label_Name", 925201);
		UIUtil.SetLabel(toggle_Batter.transform, "Label_Name", 925202);
		if (null != toggle_DHo) {
			UIUtil.SetLabel(toggle_DHo.transform, "Label_Name", 925203);
		}
		if (null != toggle_DHx) {
			UIUtil.SetLabel(toggle_DHx.transform, "Label_Name", 925204);
		}
	}

	/// <summary>
	/// The two DH toggles are set to opposite states even while hidden, so they are already correct
	/// when shown later.
	/// </summary>
	private void SetToggleDH(bool bDH)
	{
		if (null != toggle_DHo) {
			toggle_DHo.Set(bDH, true);
		}

		if (null != toggle_DHx) {
			toggle_DHx.Set(!bDH, true);
		}
	}

}
