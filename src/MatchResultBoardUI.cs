/*
 * Shows the final result board. It has both teams' info panels and a score section with W/L/D per
 * side and a win/lose/draw icon for the user. When there is a reward, it also shows bounty info
 * about a stopped win streak. MatchResultBoardUI.Apply has overloads for match, season and versus
 * team types. Each fills both team panels with a sub colour and hands the score, and whether the
 * user's team is home, to GameResultUI.Apply, which draws scores, results, icon and bounty labels.
 */
using System;
using UnityEngine;


public class MatchResultBoardUI : UIBase {

    #region GameResultUI Class

    [Serializable]
    public class GameResultUI
    {
        public UILabel label_score;
        public UILabel label_awayScore;
        public UILabel label_awayResult;
        public UILabel label_homeScore;
        public UILabel label_homeResult;
        public UISprite sprite_gameResult;
        [SerializeField] private GameObject go_AwayBountyGroup;
        [SerializeField] private GameObject go_HomeBountyGroup;
        [SerializeField]
        private UILabel label_AwayMoney;
        [SerializeField]
        private UILabel label_AwayGold;
        [SerializeField]
        private UILabel label_HomeMoney;
        [SerializeField]
        private UILabel label_HomeGold;

        /// <summary>
        /// Threshold for switching the bounty amount to units of ten thousand; the same value is
        /// the divisor.
        /// </summary>
        private float limitMoney { get { return 10000f; } } //1만원

        public void Apply(Match.GameScore gScore, bool isHomeTeam, Match.GameReward gReward, bool isWatch)
        {
            Apply(gScore.awayScore, gScore.homeScore, isHomeTeam, gReward, isWatch);
        }

        /// <summary>
        /// Both per-side labels come from the same comparison seen from each side, so 3–1 gives
        /// away W and home L. When watching, the user icon is hidden and not set.
        /// </summary>
        public void Apply(int awayScore, int homeScore, bool isHomeTeam, Match.GameReward gReward, bool isWatch)
        {
            UIUtil.SetLabel(label_score, 912237);
            UIUtil.SetLabel(label_awayScore, awayScore);
            UIUtil.SetLabel(label_homeScore, homeScore);
            UIUtil.SetLabel(label_awayResult, GetResultLabel(awayScore, homeScore));
            UIUtil.SetLabel(label_homeResult, GetResultLabel(homeScore, awayScore));

            UIUtil.SetActive(sprite_gameResult, !isWatch);
            if (!isWatch)
            {
                // isHomeTeam picks the user's side for the icon. For example, home 2 against away
                // 4 with isHomeTeam true shows ICON_LOSE.
                UIUtil.SetSprite(sprite_gameResult, GetUserResultSprite(awayScore, homeScore, isHomeTeam), true);
            }
            SetActiveBountyGroup(gReward, isHomeTeam);
        }

        /// <summary>
        /// Decided by the sign of the difference: positive gives W, negative gives L, zero gives D.
        /// </summary>
        private string GetResultLabel(int teamScore, int otherTeamScore)
        {
            int resultVal = teamScore - otherTeamScore;
            if(0 < resultVal)
            {
                return "W";
            }
            else if(0 > resultVal)
            {
                return "L";
            }
            return "D";
        }

        private string GetResultSprite(int teamScore, int otherTeamScore)
        {
            int resultVal = teamScore - otherTeamScore;
            if (0 < resultVal)
            {
                return "ICON_WIN";
            }
            else if (0 > resultVal)
            {
                return "ICON_LOSE";
            }
            return "ICON_DRAW";
        }

        private string GetUserResultSprite(int awayScore, int homeScore, bool isHomeTeam)
        {
            return isHomeTeam ? GetResultSprite(homeScore, awayScore) : GetResultSprite(awayScore, homeScore);
        }

        private void SetActiveBountyGroup(Match.GameReward gReward, bool isHomeTeam)
        {
            // With no reward, both bounty groups are hidden. With a reward, their visibility is
            // left as it was unless ActiveGroup changes it, while the amount labels are written in
            // either case.
            if(null != gReward)
            {
                ActiveGroup(isHomeTeam, gReward);
                GetString(isHomeTeam, gReward);
            }
            else
            {
                UIUtil.SetActive(go_AwayBountyGroup, false);
                UIUtil.SetActive(go_HomeBountyGroup, false);
            }
        }

        private void ActiveGroup(bool isHomeTeam, Match.GameReward gReward)
        {
            // Only a positive stopWinStreakItemID shows a bounty group, and only the one on the
            // user's side: home when isHomeTeam is true, otherwise away.
            if (0 < gReward.stopWinStreakItemID)
            {
                UIUtil.SetActive(go_AwayBountyGroup, isHomeTeam? false:true);
                UIUtil.SetActive(go_HomeBountyGroup, isHomeTeam? true:false);
            }
        }

        private void GetString(bool isHomeTeam, Match.GameReward gReward)
        {
            // The labels on the user's side get the amount from stopWinStreakCount and a fixed
            // value for the gold label.
            UIUtil.SetLabel((isHomeTeam) ? label_HomeMoney : label_AwayMoney, GetDivideMoney(gReward.stopWinStreakCount));
            UIUtil.SetLabel((isHomeTeam) ? label_HomeGold : label_AwayGold, 975004);
        }

        string GetDivideMoney(long money)
        {
            // Amounts of 10000 or more are shown in ten-thousands with format 970220; for example,
            // 25000 gives 2.5. The long is divided by a float, so the fraction is kept.
            if (money >= limitMoney)
            {
                float divide = (money / limitMoney);
                return Manage.Utility.GetStringFormat(970220, divide);
            }
            else
            {
                // The amount is cast before dividing, so 2500 shows as 2.5.
                float thousand = (float)money / 1000;
                return Manage.Utility.GetStringFormat(975008, thousand);
            }
        }
    }
    #endregion


    [SerializeField]
    private Unit.TeamInfoUI uiAwayTeam;
    [SerializeField]
    private Unit.TeamInfoUI uiHomeTeam;
    [SerializeField]
    private GameResultUI uiGameResult;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    
    public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameScore gScore, Match.GameReward gReward, bool isWatch = false)
    {
        // The team panels take teamNo cast to byte for their sub colour. The user-is-home flag
        // comes from homeTeam.isUserTeam.
        uiAwayTeam.Apply(awayTeam, isWatch);
        uiAwayTeam.SetTeamSubColorFromTeamNO((byte)awayTeam.teamNo);
        uiHomeTeam.Apply(homeTeam, isWatch);
        uiHomeTeam.SetTeamSubColorFromTeamNO((byte)homeTeam.teamNo);
        uiGameResult.Apply(gScore, homeTeam.isUserTeam, gReward, isWatch);
    }

    public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameScore gScore, bool isWatch = false) { Apply(awayTeam, homeTeam, gScore, null, isWatch); }

    /// <summary>
    /// Season teams always get isWatch false on their panels, while the score section still honours
    /// isWatch. Colours are looked up by teamID, and no reward is passed.
    /// </summary>
    public void Apply(Season.Team awayTeam, Season.Team homeTeam, Match.GameScore gScore, bool isWatch = false)
    {
        uiAwayTeam.Apply(awayTeam, false);
        uiAwayTeam.SetTeamSubColorFromTeamID(awayTeam.teamID);
        uiHomeTeam.Apply(homeTeam, false);
        uiHomeTeam.SetTeamSubColorFromTeamID(homeTeam.teamID);
        uiGameResult.Apply(gScore, homeTeam.isUserTeam, null, isWatch);
    }
    
    /// <summary>
    /// For versus teams, the home side's isPlayTeam is taken as the user being home. The panels get
    /// no watch flag, and no reward is passed.
    /// </summary>
    public void Apply(Versus.MatchTeam awayTeam, Versus.MatchTeam homeTeam, Match.GameScore gScore, bool isWatch = false)
    {
        uiAwayTeam.Apply(awayTeam);
        uiAwayTeam.SetTeamSubColorFromTeamID(awayTeam.teamID);
        uiHomeTeam.Apply(homeTeam);
        uiHomeTeam.SetTeamSubColorFromTeamID(homeTeam.teamID);
        uiGameResult.Apply(gScore, homeTeam.isPlayTeam, null, isWatch);
    }
}
