/*
 * Shows a player's occupy history: their club name and point, a season stat block, and a pooled,
 * scrollable list of match rows. Apply reads everything from setInfo.matchRecord and an optional
 * TeamRecord. It fills the info block, then the stat block, then rebuilds the list. Enter and Exit
 * toggle the panel for the IState machine, and Enter also raises onEnterEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using Unit;

public class ClubOccupyMyHistoryInfoUI : UIBase, IState
{
    [System.Serializable]
    public class ClubHistoryRecordUI
    {
        /// <summary>
        /// Each value is used as an index into both label_Desc and label_Value, so each array needs
        /// at least twelve entries in this order.
        /// </summary>
        public enum RecordType
        {
            Win,
            Lose,
            Draw,
            WinRate,
            MaxSuccessive,

            AVG,
            HIT,
            Homerun,
            Steal,
            ERA,

            StrikeOut,
            Balls,
        }

        [SerializeField]
        private UILabel[] label_Desc;
        [SerializeField]
        private UILabel[] label_Value;

        /// <summary>
        /// Win, lose and draw counts are always set; the other nine stats take one of three
        /// branches: a dash, real values, or zeros.
        /// </summary>
        public void Apply(Club.OccupyMatchRecords records, TeamRecord teamRec)
        {
            SetTitleAndValue(RecordType.Win, 900153, Manage.Utility.GetMoneyText(records.winCount));
            SetTitleAndValue(RecordType.Lose, 900154, Manage.Utility.GetMoneyText(records.loseCount));
            SetTitleAndValue(RecordType.Draw, 900155, Manage.Utility.GetMoneyText(records.drawCount));

            // With no matches, every derived stat shows a dash, which also keeps the win-rate
            // division below from dividing by zero.
            if(records.matchCount <= 0)
            {
                SetTitleAndValue(RecordType.WinRate, 900156, "-");
                SetTitleAndValue(RecordType.MaxSuccessive, 900161, "-");
                
                SetTitleAndValue(RecordType.AVG, 900115, "-");
                SetTitleAndValue(RecordType.HIT, 900114, "-");
                SetTitleAndValue(RecordType.Homerun, 900106, "-");
                SetTitleAndValue(RecordType.Steal, 900112, "-");
                SetTitleAndValue(RecordType.ERA, 900143, "-");

                SetTitleAndValue(RecordType.StrikeOut, 900129, "-");
                SetTitleAndValue(RecordType.Balls, 900110, "-");
            }
            else if(teamRec != null)
            {
                BatterRecord totalBatter = teamRec.GetTeamBatterRecord();
                PitcherRecord totalPitcher = teamRec.GetTeamPitcherRecord();
                // The cast makes this a float division: 7 wins in 10 matches give 0.7, shown as
                // "0.700".
                float rate = (float)records.winCount / records.matchCount;
                
                SetTitleAndValue(RecordType.WinRate, 900156, rate.ToString("F3"));
                SetTitleAndValue(RecordType.MaxSuccessive, 900161, Manage.Utility.GetMoneyText(records.successiveCount));

                SetTitleAndValue(RecordType.AVG, 900115, totalBatter.AVG.ToString("F3"));
                SetTitleAndValue(RecordType.HIT, 900114, totalBatter.HIT.ToString());
                SetTitleAndValue(RecordType.Homerun, 900106, totalBatter.record[(int)BatterRecord.Type.Homerun].ToString());
                SetTitleAndValue(RecordType.Steal, 900112, totalBatter.record[(int)BatterRecord.Type.StealSuccess].ToString());
                SetTitleAndValue(RecordType.ERA, 900143, totalPitcher.ERA.ToString("F2"));

                SetTitleAndValue(RecordType.StrikeOut, 900129, totalPitcher.record[(int)PitcherRecord.Type.PStrikeOut].ToString());
                SetTitleAndValue(RecordType.Balls, 900110, totalPitcher.record[(int)PitcherRecord.Type.Balls].ToString());
            }
            else
            {
                // Matches exist but no team record was supplied, so the stats read "0" rather than
                // a dash.
                SetTitleAndValue(RecordType.WinRate, 900156, "0");
                SetTitleAndValue(RecordType.MaxSuccessive, 900161, "0");

                SetTitleAndValue(RecordType.AVG, 900115, "0");
                SetTitleAndValue(RecordType.HIT, 900114, "0");
                SetTitleAndValue(RecordType.Homerun, 900106, "0");
                SetTitleAndValue(RecordType.Steal, 900112, "0");
                SetTitleAndValue(RecordType.ERA, 900143, "0");

                SetTitleAndValue(RecordType.StrikeOut, 900129, "0");
                SetTitleAndValue(RecordType.Balls, 900110, "0");
            }
        }

        /// <summary>
        /// The enum value selects the label pair; the string ID sets the caption and the value text
        /// goes beside it.
        /// </summary>
        private void SetTitleAndValue(RecordType type, int stringID, string value)
        {
            UIUtil.SetLabel(label_Desc[(int)type], stringID);
            UIUtil.SetLabel(label_Value[(int)type], value);
        }
    }

    [System.Serializable]
    public class MyInfoUI
    {
        public UILabel label_ClubName;
        public UILabel label_Rank;
        public UILabel label_Name;
        public UILabel label_Title_Point;
        public UILabel label_Point;

        public void Apply(long point)
        {
            SetClub();
            SetPoint(point);
        }

        /// <summary>
        /// The club name label is left unchanged when the manager has no club base.
        /// </summary>
        private void SetClub()
        {
            if (Singleton<ClubManager>.Inst.clubBase != null)
                UIUtil.SetLabel(label_ClubName, Singleton<ClubManager>.Inst.clubBase.clubName);
        }
        private void SetRanker(int rank, int userKey)
        {
            if (Singleton<ClubManager>.Inst.members != null)
            {
                Club.User user = Singleton<ClubManager>.Inst.members.Find(userKey);

                if (user != null)
                    SetRanker(rank, user.userName);
            }
        }
        private void SetRanker(int rank, string name)
        {
            UIUtil.SetLabel(label_Rank, rank);
            UIUtil.SetLabel(label_Name, name);
        }
        private void SetPoint(long point)
        {
            UIUtil.SetLabel(label_Title_Point, 970672);
            UIUtil.SetLabel(label_Point, Manage.Utility.GetMoneyText(point));
        }
    }
    

    public dgOnUIEvent onEnterEvent;

    [SerializeField]
    private UIScrollView sv;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObjectPool goPool;
    [SerializeField]
    private GameObject goPrefab;

    [SerializeField]
    private ClubHistoryRecordUI uiUserRecord;
    [SerializeField]
    private MyInfoUI uiMyInfo;


    #region IState Methode
    public void Enter()
    {
        SetActive(true);

        if (onEnterEvent != null)
            onEnterEvent();
    }
    public void Execute()
    { }
    public void Exit()
    {
        SetActive(false);
    }
    #endregion


    #region UI Base Function
    public override void Init()
    {
        base.Init();

        // A pool is built on this panel only when none was assigned in the inspector; the 6 and 2
        // are passed to MakeComponent as given.
        if (null == goPool)
            goPool = GameObjectPool.MakeComponent(this.gameObject, goPrefab, 6, 2);
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion


    /// <summary>
    /// Returns the pooled rows under the grid; the grid is repositioned only when Remove reports
    /// that it removed something.
    /// </summary>
    private void ClearPool()
    {
        if (goPool.Remove(grid.gameObject))
            grid.Reposition();
    }


    public void Apply(ClubOccupyHistory.SetInfo setInfo, TeamRecord teamRec)
    {
        // The point, the stat block and the list all come from the same matchRecord; the point is
        // taken from its userPoint.
        SetMyInfo(setInfo.matchRecord.userPoint);
        SetUserRecord(setInfo.matchRecord, teamRec);
        SetList(setInfo.matchRecord);
    }

    private void SetMyInfo(long point)
    {
        if (uiMyInfo != null)
            uiMyInfo.Apply(point);
    }
    private void SetUserRecord(Club.OccupyMatchRecords records, TeamRecord teamRec)
    {
        if (uiUserRecord != null)
            uiUserRecord.Apply(records, teamRec);
    }
    /// <summary>
    /// The list is rebuilt from scratch on each call. Old rows go back to the pool first, null
    /// records are skipped without leaving a gap, and the scroll view is reset once after all rows
    /// are added.
    /// </summary>
    private void SetList(Club.OccupyMatchRecords records)
    {
        ClearPool();

        for(int i = 0; i < records.records.Count; ++i)
        {
            Club.OccupyMatchRecord record = records.records[i];
            if (record == null)
                continue;

            AddItem(record);

            // The grid is repositioned after each added row, not once at the end.
            if (null != grid)
                grid.Reposition();
        }

        if(null != sv)
            sv.ResetPosition();
    }
    private void AddItem(Club.OccupyMatchRecord record)
    {
        // Rows are drawn from the pool as children of the grid. A null row, or a row without the
        // list item component, is left unfilled.
        GameObject go = goPool.AddChild(grid.gameObject);

        if (null != go)
        {
            ClubOccupyMatchListItemUI item = go.GetComponent<ClubOccupyMatchListItemUI>();
            if(null != item)
                item.Apply(record);
        }
    }
}
