using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The scout screen: the four scouter kinds (out with the players found, or home with the cost of
/// sending one), the options a dispatch may take (ManageScoutOptionTBL) and the players the
/// selected scouter found. The buttons report to the scout sub-scene through its delegates.
/// </summary>
public class PlayerRecruitScoutSceneUI : UIBase
{
	[SerializeField] private UILabel label_Scouters = null;
	[SerializeField] private UILabel label_Options = null;
	[SerializeField] private UILabel label_Players = null;

	public dgOnClickScouter onClickScouter { get; set; }
	public dgOnClickScouterOption onClickScouterOption { get; set; }
	public System.Action<int> onClickPlayer { get; set; }
	public System.Action onClickDispatch { get; set; }
	public System.Action onClickRecruit { get; set; }
	public System.Action onClickRelease { get; set; }

	ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

	/// <summary>optionIDs: the option chosen for each SCOUTER_OPTION_TYPE (0 none).</summary>
	public void Apply(int[] optionIDs)
	{
		StringBuilder scouters = new StringBuilder();
		foreach (int[] row in ManageScoutSendTBL.GetDataList())
		{
			Scouter scouter = scoutMgr.GetScouterByKind((byte)row[0]);
			string mark = scoutMgr.selectScoutKind == row[0] ? ">" : " ";
			if (scouter != null && scouter.IsEmpty == 0)
				scouters.AppendFormat("{0}{1}  {2}  {3}\n", mark, row[0], scouter.lstPlayerData.Count, System.TimeSpan.FromSeconds(scouter.nExpireSecond));
			else
				scouters.AppendFormat("{0}{1}  {2} {3}\n", mark, row[0], Manage.Utility.GetMoneyText(row[2]), Manage.Utility.GetString(row[1] == 2 ? 960002 : 960001));
		}
		UIUtil.SetLabel(label_Scouters, scouters.ToString().TrimEnd());

		StringBuilder options = new StringBuilder();
		foreach (ManageScoutOptionData data in ManageScoutOptionTBL.GetDataList())
		{
			string mark = optionIDs[data.scoutOptionType] == data.scoutOptionID ? "[x]" : "[ ]";
			options.AppendFormat("{0} {1} +{2}  {3}/{4}\n", mark, data.scoutOptionID, data.scoutOptionValue, data.scoutOptionCostGameMoney, data.scoutOptionCostCash);
		}
		UIUtil.SetLabel(label_Options, options.ToString().TrimEnd());

		StringBuilder players = new StringBuilder();
		Scouter selected = scoutMgr.GetScouterByKind(scoutMgr.selectScoutKind);
		ScouterPlayer pick = scoutMgr.GetSelectedScoutPlayer();
		if (selected != null)
		{
			foreach (ScouterPlayer p in selected.lstPlayerData)
			{
				PlayerData data = PlayerTBL.GetData(p.nPlayerID);
				players.AppendFormat("{0}{1} {2} +{3}  {4}{5}\n", p == pick ? ">" : " ", p.btPlayerIndex, data != null ? data.name : p.nPlayerID.ToString(), p.btEnchantValue, Manage.Utility.GetMoneyText(p.nScoutCost), p.IsScoutComplete == 1 ? " v" : "");
			}
		}
		UIUtil.SetLabel(label_Players, players.ToString().TrimEnd());
	}

	public void OnClickScouter(int kind)
	{
		if (onClickScouter != null) onClickScouter((byte)kind);
	}

	/// <summary>Chooses an option for its type, or takes it off when it was chosen.</summary>
	public void OnClickOption(int optionID)
	{
		ManageScoutOptionData data = ManageScoutOptionTBL.GetDataList().Find(x => x.scoutOptionID == optionID);
		if (data != null && onClickScouterOption != null) onClickScouterOption((SCOUTER_OPTION_TYPE)data.scoutOptionType, (byte)optionID);
	}

	public void OnClickPlayer(int playerIndex)
	{
		if (onClickPlayer != null) onClickPlayer(playerIndex);
	}

	public void OnClickDispatch()
	{
		if (onClickDispatch != null) onClickDispatch();
	}

	public void OnClickRecruit()
	{
		if (onClickRecruit != null) onClickRecruit();
	}

	public void OnClickRelease()
	{
		if (onClickRelease != null) onClickRelease();
	}
}
