/*
 * Shows the three tabs of the equipment screen and reports tab presses through onChange. Each tab
 * carries a page number of 11, 12 or 13; Apply uses the same numbers to mark a tab as selected
 * from code.
 */
using UnityEngine;


public class EquipManageSceneUI : UIManager
{
	[SerializeField] public UIToggleGx[] tapList;            //!< タブ一覧

	public System.Action<int> onChange;                      //!< タブ切り替え通知


    #region UI初期化処理

    public override void Init()
    {
        // Three UI slots are reserved before the base Init, matching the three tabs set up below.
        base.NewBases(3);//UI管理配列を【種類数】分確保
        base.Init();

        UIActionButton.Active(tapList[0], 11, OnChange, Manage.Utility.GetString(929056)); // 選手装備
        UIActionButton.Active(tapList[1], 12, OnChange, Manage.Utility.GetString(929149)); // 装備進化
        UIActionButton.Active(tapList[2], 13, OnChange, Manage.Utility.GetString(929001)); // 制服装備
    }

    #endregion

    public override void Clear()
	{
		base.Clear();
	}

	/// <summary>指定したタブを選択状態にする</summary>
	public void Apply(int type)
	{
		// Only 11, 12 and 13 select a tab; any other number leaves the toggles unchanged.
		switch (type)
		{
			case 11 :
				tapList[0].value = true;
				break;

			case 12 :
				tapList[1].value = true;
				break;

			case 13 :
				tapList[2].value = true;
				break;
		}
	}

	/// <summary>タブ押下時の処理</summary>
	private void OnChange(int type)
	{
		// サウンド
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// The press sound plays even when no listener is attached.
		if (onChange != null)
		{
			onChange(type);
		}
	}
}
