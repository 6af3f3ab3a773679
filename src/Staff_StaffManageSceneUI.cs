/*
 * Draws the tab bar for the staff management screens and passes tab clicks to StaffManageScene.
 * SetStaticUI fills the fixed labels from the string table, Apply turns on the toggle for the
 * active screen, and the click handlers play a sound before forwarding the tab type or moving
 * away.
 */
using UnityEngine;

/// <summary>
/// 프리미엄 강화, 특훈, 트레이닝, 업그레이드씬
/// </summary>
public class StaffManageSceneTapButtonUI : MonoBehaviour
{
	/// <summary>
	/// Public so it is serialized and each tab button can carry its own screen type.
	/// </summary>
	public TeamManageSubScene.Type type = TeamManageSubScene.Type.None;
}

public class StaffManageSceneUI : UIBase
{
	[SerializeField]
	UIToggle toggle_Expup = null;
	[SerializeField]
	UIToggle toggle_Upgrade = null;
	[SerializeField]
	UIToggle toggle_transcent = null;
	[SerializeField]
	UIToggle toggle_training = null;

	public System.Action<TeamManageSubScene.Type> onClickTap = null;

	public void SetStaticUI()
	{
		UIUtil.SetLabel(this.transform, "Label_Expup", 929852);
		UIUtil.SetLabel(this.transform, "Label_Upgrade", 929853);
		UIUtil.SetLabel(this.transform, "Label_Transcent", 929854);
		UIUtil.SetLabel(this.transform, "Label_Training", 929855);
		UIUtil.SetLabel(this.transform, "Label_StaffListMove", 929856);
	}

	public void Apply(TeamManageSubScene.Type state)
	{
		// Apply only moves the toggle highlight; it raises no onClickTap, so scene state is not
		// changed again.
		SelectToggle(state);
	}

	public void SelectToggle(TeamManageSubScene.Type type)
	{
		switch (type)
		{
		// Types without a toggle here leave all toggles as they were.
		case TeamManageSubScene.Type.StaffExpup: toggle_Expup.value = true; break;
		case TeamManageSubScene.Type.StaffUpgrade: toggle_Upgrade.value = true; break;
		case TeamManageSubScene.Type.StaffTranscent: toggle_transcent.value = true; break;
		case TeamManageSubScene.Type.StaffTraining: toggle_training.value = true; break;
		}
	}

	public void OnClickTapButton(TeamManageSubScene.Type type)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// StaffManageScene sets this in Enter; with no listener the click only plays the sound.
		if (null != onClickTap)
			onClickTap(type);
	}

	public void OnClickMove()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		AppMove.Action(200, 50);
	}
}
