using UnityEngine;
using Match;

/// <summary>The defense formation picker, offered to the defending user before the pitch: the
/// default and each formation the match's formation data gives (no table of the game holds a
/// FormationData, so the default stands alone and the other items stay hidden); a tap switches the
/// defense (GameInterface.OnSwitchDefenseFormation) and the item of the formation in force is marked.</summary>
public class GameFormShiftUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] GameFormShiftItem[] item_Forms;

	public override void Init()
	{
		base.Init();
		for (int i = 0; i < item_Forms.Length; i++)
		{
			if (item_Forms[i] == null) continue;
			if (i == 0) item_Forms[i].SetDefault();
			else item_Forms[i].SetFormation(null, null, false);
			item_Forms[i].onClickItem = OnClickForm;
		}
		if (gameMgr != null) gameMgr.gameInterface.AttachDelegate("OnRefreshFormShift", OnRefresh);
		Refresh();
	}

	void OnClickForm(int formID)
	{
		if (gameMgr != null) gameMgr.gameInterface.OnSwitchDefenseFormation(formID);
	}

	void OnRefresh(object[] args) { Refresh(); }

	/// <summary>Marks the item of the defending team's formation (0, the default, when none is picked).</summary>
	void Refresh()
	{
		Team defense = gameMgr != null ? gameMgr.defenseTeam : null;
		int formID = defense != null && defense.defenseForm != null ? Mathf.Max(0, defense.defenseForm.formationId) : 0;
		foreach (GameFormShiftItem item in item_Forms)
			if (item != null && item.formID != -1) item.SetSelected(item.formID == formID);
	}

	public virtual void OnEnter(StateType type)
	{
		if (type == StateType.PitchAndSteal) Refresh();
		SetActive(type == StateType.PitchAndSteal);
	}
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
