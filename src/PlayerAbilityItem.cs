/*
 * One row of the ability training list. Apply disables both buttons, keeps the row index and fills
 * the labels from a TrainingPoint. Refresh rewrites the point and stat labels. OnUp and OnDown
 * report the index with +1 or -1 through ClickAction, and the owner re-enables buttons through
 * UpdateBtnState.
 */
using UnityEngine;
using System;

/// <summary>
/// 각 능력 행 클래스
/// </summary>
public class PlayerAbilityItem : MonoBehaviour
{
	public enum ButtonType
	{
		Up = 0,
		Down,

		Max,
	}

	public UILabel label_title;
	public UILabel label_value;
	public UILabel label_addstat;
	public UILabel label_point;
	public UIButton[] button;
	public Action<int, int> ClickAction;

	private int index;

	public void Apply(int _index, TrainingPoint point)
	{
		for (int i=0; i<button.Length; i++)
		{
			button[i].isEnabled = false;
		}

		index = _index;
		UIUtil.SetLabel(label_title, Manage.Utility.GetAddStatName(point.type));
		Refresh(point);
	}

	public void Refresh(TrainingPoint point)
	{
		UIUtil.SetLabel(label_point, point.needPoint.ToString());
		UIUtil.SetLabel(label_addstat, point.stat.statAddValue);
		UIUtil.SetLabel(label_value, point.stat.statTotalValue);
	}

	public void OnUp()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ClickAction(index, 1);
	}

	public void OnDown()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		ClickAction(index, -1);
	}

	public void UpdateBtnState(ButtonType type, bool bEnable)
	{
		// ButtonType values index the button array, so Up is button[0] and Down is button[1].
		button[(int)type].isEnabled = bEnable;
	}
}
