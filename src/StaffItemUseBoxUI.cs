/*
 * A dialog that asks the player to pick a team and a year before an item is used. Open activates
 * the dialog, loads the item's labels and icon, and stores the OK callback. The wrap lists report
 * the centred team and year back into selTeam and selYear. OnClickOK checks both values and then
 * passes them to the callback.
 */
using Manage;
using Utility = Manage.Utility;
using Unit;
using UnityEngine;

public class StaffItemUseBoxUI : UIBase
{
    [SerializeField]
	private StringUIs			stringUIs;
    [SerializeField]
	private StaffItemUseWrapUI	uiWarp;
    [SerializeField]
	private ItemUnitUI			itemUI;


    /// <summary>
    /// The team and year lists are built on the first Apply and then reused on later calls.
    /// </summary>
    private bool bLoaded = false;

	private int selTeam = 0;
	private int selYear = 0;

	int selItemID = 0;

	public dgStaffItemUseInfo		onClickOK { get; set; }
	public override void Init()
	{
		base.Init();
		Initialize();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public bool Initialize()
	{
		StringUIs.SetLabel(stringUIs, 0, 981073, null);

		// The item name is inserted into a format string, and line breaks are removed from the
		// result.
		StringUIs.SetLabel(stringUIs, 1, Utility.GetStringFormat(981074, Utility.GetItemName(selItemID, 0, true)).Replace(System.Environment.NewLine, string.Empty), null);

		StringUIs.SetLabel(stringUIs, 2,925406, null);
		StringUIs.SetLabel(stringUIs, 3,925407, null);
		StringUIs.SetLabel(stringUIs, 4,981018, null);

		//Item 셋팅
		if (null != itemUI)
		{
			itemUI.SetToolTip(null, false);
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
			itemUI.Apply(new ItemUnit(selItemID, 0), true);
		}
		return true;
	}


	public void Apply(int itemID)
	{
		selItemID = itemID;
		Initialize();
		if (!bLoaded)
		{
			bLoaded = true;
			SetWrapUI();
		}
	}

	private void SetWrapUI()
	{
		uiWarp.onCenterYear = SelectYear;
		uiWarp.onCenterTeam = SelectTeam;
		uiWarp.Init();
		uiWarp.SetWrapYear();
		uiWarp.SetWrapTeam();
		
	}

	void SelectYear(int year) 
	{
		selYear = year;
	}	

	void SelectTeam(int team) 
	{
		selTeam = team;
	}	

	public void OnClickOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Zero is the value of the placeholder entry at the top of both lists, so it means nothing
		// has been chosen yet.
		if(selTeam == 0 || selYear == 0)
			{
				MessageUI.Active(981075);
				return;
			}

			TeamGroupData teamData = TeamGroupTBL.GetData(selTeam);
			// A team whose teamYear is later than the chosen year is rejected. A team with no
			// table data passes this check.
			if(teamData != null && teamData.teamYear > selYear)
			{
				MessageUI.Active(981076);
				return;
			}

		// The dialog is hidden before the callback is called with the year first and the team
		// second.
		SetActive(false);
		if(null != onClickOK )
		{
			onClickOK(selYear, selTeam);
		}
	}

	public void OnClickClose()
	{
		Close();
	}

	public static StaffItemUseBoxUI Open(int itemID, dgStaffItemUseInfo onOK)
	{
		StaffItemUseBoxUI ui = MainUI.ActiveUI<StaffItemUseBoxUI>(UI.StaffItemUseBoxUI, new UIResc("MailBox/StaffItemUseBoxUI"));
		if (null != ui)
		{

			ui.Apply(itemID);
			ui.onClickOK = onOK;
		}
		// Returns null when the dialog could not be opened.
		return ui;
	}
	
	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<StaffItemUseBoxUI>(UI.StaffItemUseBoxUI);
	}
}
