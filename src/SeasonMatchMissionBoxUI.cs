/*
 * Shows a season match mission popup in one of two modes: View for the mission now in play, and
 * Result for the mission just finished. The static Open activates the popup through MainUI and
 * passes the mission to Apply. Apply forwards it to the nested CurrentMissionUI, which fills the
 * target, description and reward, and to the combo panel, which fills the combo reward track. Both
 * parts read the same Type, so they pick the same mission record: playMission in View and
 * prevMission in Result. Close plays the cancel sound before hiding, and it serves the close
 * button and Shuts.
 */
using UnityEngine;
using Unit;
using Manage;

public class SeasonMatchMissionBoxUI : UIBase
{
	public enum Type { View, Result, }
	[System.Serializable]
	public class CurrentMissionUI
	{
		public UILabel label_MissionDesc;					// 미션 설명
		public UISprite sprite_Achieve;						// 미션 달성
		public UITexture texture_Reward;					// 보상 아이템 아이콘
		public UILabel label_Reward;						// 보상 수량
		public PlayerBaseUI uiPlayerInfo;					// 플레이어 정보
		public TeamInfoUI uiTeamInfo;						// 유저 팀 정보

		/// <summary>
		/// The target is set before the mission text, and both steps choose their record from type,
		/// so the player or team shown always belongs to the mission whose description is shown.
		/// </summary>
		public void Apply(Type type, Season.MatchMission matchMission)
		{
			SetPlayer(type, matchMission);
			SetMission(type, matchMission);
		}

		void SetPlayer(Type type, Season.MatchMission matchMission)
		{
			switch (type) {
			case Type.View:
				SetMissionTarget(matchMission.playMission.playerID);
				break;
			case Type.Result:
				SetMissionTarget(matchMission.prevMission.playerID);
				break;
			}
		}

		/// <summary>
		/// 경기 미션의 타겟 설정.
		/// playerID > 0 : 플레이어
		/// playerID == 0 : 유저 구단
		/// </summary>
		void SetMissionTarget(int playerID)
		{
			// A positive id builds a player card, while zero or a negative id shows the user's
			// team with the team name. If the card cannot be built, neither panel's visibility
			// changes, so whatever was shown before stays.
			if (0 < playerID) {
				var player = PlayerFactory.BuildNewCard(playerID);
				if (null != player) {
					SetActivePlayer(true);
					SetActiveTeam(false);
					uiPlayerInfo.Apply(player);
				}
			} else {
				SetActivePlayer(false);
				SetActiveTeam(true);
				var team = Singleton<SeasonManager>.Inst.userTeam;
				var userName = Singleton<UserBase>.Inst.TeamName;
				uiTeamInfo.Apply(team);
				uiTeamInfo.SetUserName(userName);
			}
		}

		void SetActivePlayer(bool isActive)
		{
			uiPlayerInfo.SetActive(isActive);
		}

		void SetActiveTeam(bool isActive)
		{
			uiTeamInfo.SetActive(isActive);
		}

		void SetMission(Type type, Season.MatchMission matchMission)
		{
			switch (type) {
			case Type.View:
				// An empty sprite name hides the achievement icon, because a mission in View has
				// no outcome yet.
				SetMissionAchieve(string.Empty);
				SetMissionInfo(matchMission.playMission);
				break;
			case Type.Result:
				// In Result the icon follows isSucceeded, choosing between two sprite names.
				SetMissionAchieve(matchMission.isSucceeded ? "S_ICON_002" : "S_ICON_003");
				SetMissionInfo(matchMission.prevMission);
				break;
			}
		}

		void SetMissionInfo(Season.MatchMission.Info matchInfo)
		{
			// When the table has no row for uID, the reward and description keep their previous
			// content. The goal count is passed twice to the format, first and third, with the
			// current count between them.
			var tbl = SeasonGameMissionTBL.GetData(matchInfo.uID);
			if (null != tbl) {
				var level = tbl.GetLevel(matchInfo.level);
				SetMissionReward(level);
				UIUtil.SetLabel(label_MissionDesc, Manage.Utility.GetStringFormat(tbl.stringID, matchInfo.goals, matchInfo.currCount, matchInfo.goals));
			}
		}

		void SetMissionReward(SeasonGameMissionData.Level level)
		{
			UIUtil.SetTexture(texture_Reward, Manage.Utility.GetItemIcon(level.itemID));
			UIUtil.SetLabel(label_Reward, Manage.Utility.GetMoneyText(level.itemValue));
		}

		/// <summary>
		/// 달성 유무에 대한 UI 처리.
		/// </summary>
		void SetMissionAchieve(string spriteName)
		{
			// An empty name hides the sprite and returns early; any other name activates the
			// sprite and sets it.
			if (string.Empty == spriteName) {
				UIUtil.SetActive(sprite_Achieve, false);
				return;
			}

			UIUtil.SetActive(sprite_Achieve, true);
			UIUtil.SetSprite(sprite_Achieve, spriteName, true);
		}
	}

	[SerializeField] Unit.StringUIs stringUIs;
	[SerializeField] CurrentMissionUI uiCurrMission;		// 현재 진행중인 미션
	[SerializeField] SeasonMatchMissionComboUI uiCombo;	// 콤보에 대한 보상 리스트

	public override void Init()
	{
		base.Init();
		StaticUIs();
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

	void StaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 911024);
		Unit.StringUIs.SetLabel(stringUIs, 1, 911030);
		Unit.StringUIs.SetLabel(stringUIs, 2, 911031);
		Unit.StringUIs.SetLabel(stringUIs, 3, 911032);
		Unit.StringUIs.SetLabel(stringUIs, 4, 911035);
	}

	public void Apply(Type type, Season.MatchMission matchMission, int level)
	{
		// A null mission leaves both panels untouched.
		if (null != matchMission) {
			uiCurrMission.Apply(type, matchMission);
			uiCombo.Apply(type, matchMission, level);
		}
	}

	public void OnClickClose()
	{
		Close();
	}

	public static SeasonMatchMissionBoxUI Open(Type type, Season.MatchMission matchMission, int level)
	{
		if (null == matchMission) {
			Close();
			Debug.LogError("[SEASON] Match Mission is null!!");
			UnityEngine.Debug.Break();
			return null;
		}

		// The popup id and resource path passed here must match the id that Close hides.
		var ui = MainUI.ActiveUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI, new UIResc("Season/SeasonMatchMissionBoxUI"));
		if (null != ui) {
			ui.Apply(type, matchMission, level);
		}
		return ui;
	}

	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<SeasonMatchMissionBoxUI>(UI.SeasonMatchMissionBoxUI);
	}
}
