/*
 * Registers itself as the current scene on start, hides the waiting indicator and opens the break
 * UI; Back plays a cancel sound and shows the game-exit prompt.
 */
using UnityEngine;

public class  BreakScene : MonoBehaviour, IScene
{
	void Start()
	{
		// 최초에는 무조건 씬을 등록한다
		AppScene.Push(this);
		WaitingUI.Active(false);

		MainUI.ActiveUI<UIBase>(UI.BreakScene, new UIResc("Break/BreakSceneUI"));
	}

	public bool OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		AppMaster.ShowGameExit();
		return true;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}
}
