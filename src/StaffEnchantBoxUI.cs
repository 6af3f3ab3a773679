using System;
using UnityEngine;

/// <summary>
/// StaffEnchantBoxUI
/// </summary>
public class StaffEnchantBoxUI : UIBase
{
	public Action onOK;

	/// <summary>
	/// 開く
	/// </summary>
	public static StaffEnchantBoxUI Open ()
	{
		StaffEnchantBoxUI enchantBox = MainUI.ActiveUI<StaffEnchantBoxUI> (UI.StaffEnchantBoxUI, new UIResc ("TeamManage/StaffEnchantBoxUI"));

		// Returns the opened UI.
		return enchantBox;
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public static void Close ()
	{
		MainUI.InactiveUI<StaffEnchantBoxUI> (UI.StaffEnchantBoxUI);
	}

	/// <summary>
	/// OKが押された時
	/// </summary>
	public void OnOK ()
	{
		// The OK callback runs before the dialog closes.
		if (null != this.onOK) {
			this.onOK ();
		}

		AppSound.PlayUISound (UIEffectSound.Ok);
		Close ();
	}

	public void OnClose ()
	{
		AppSound.PlayUISound (UIEffectSound.Cancel);
		Close ();
	}
}
