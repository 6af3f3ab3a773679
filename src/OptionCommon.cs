/*
 * Handles the common options sub-scene. Enter activates its panel, wires the language-change
 * callback and refreshes the panel; Exit deactivates the panel and drops the reference. A language
 * change refreshes player search, this panel and the scene UI.
 */
using UnityEngine;

public class OptionCommon : OptionSubScene
{
	#region 변수 & 프로퍼티
	OptionCommonUI ui = null;
	#endregion

	public OptionCommon(OptionScene root, bool bRootScene, bool bBackScene) : base(root, OptionSubScene.Type.common, bRootScene, bBackScene) { }

	#region IState
	// 상태s 지연 초기화 및 진입
	public override void Enter()
	{
		base.Enter();
		AppScene.Change((int)sceneType);
		ui = sceneUI.ActiveUI(OptionSubScene.Type.common) as OptionCommonUI;
		ui.LanguageChangeAction = OnLanguageChange;
		ui.Refresh();
	}

	// 상태를 종료
	public override void Exit()
	{
		sceneUI.InActiveUI(OptionSubScene.Type.common);
		ui = null;
		base.Exit();
	}
	#endregion

	#region 인터페이스

	/// <summary>
	/// ui is null outside Enter and Exit, so this is valid only while the state is active.
	/// </summary>
	public void Refresh()
	{
		ui.Refresh();
		this.sceneUI.Refresh();
	}

	void OnLanguageChange()
	{		
		PlayerSearch.Refresh();
		Refresh();
	}
	#endregion

}
