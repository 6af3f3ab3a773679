/*
 * A record screen step that fills a pooled scroll list with team record rows for one record set
 * and shows a guide mark chosen by mode. Init must run before Apply, because Init creates the pool
 * that Apply draws rows from. Apply empties the list and then adds one row per index up to
 * TeamRecordNum. Each row gets its index as its record type and the mode record to render. As an
 * IState, Enter shows the step and raises onEnterEvent, and Exit hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntegrationRecordTeamStepUI : UIBase, IState
{
    /// <summary>
    /// Sets both the number of rows Apply adds and the pool size in Init.
    /// </summary>
    private const int TeamRecordNum = 15;

    [SerializeField] private Unit.ScrollViewUI unit_TeamRecordList = null;

    [SerializeField] private GuideMarkUI uiGuide = null;

    [System.Serializable]
    public class TeamRecordItemUI : Unit.RecordUI
    {
        public void Apply(Integration.Record.ModeRecordInfo recordInfo)
        {

        }

        public new void SetType(UnitEnum.PlayerRecord type)
        {
            base.SetType(type);
        }

        public new void Apply(IRecord record)
        {
            base.Apply(record);
        }

    }

    public System.Action onEnterEvent = null;

    public override void Init()
    {
        base.Init();

        // TeamRecordNum / 3 is integer division, so 15 passes 5 as the second pool argument.
        this.unit_TeamRecordList.MakeGameObjectPool(TeamRecordNum, TeamRecordNum / 3);
        SetStaticUI();
    }

    public override void Clear()
    {
        this.unit_TeamRecordList.RemoveAll();

        base.Clear();
    }

    public void Apply(Integration.Record.SetInfo setInfo)
    {
        // Clearing first keeps rows from an earlier Apply from piling up when the set changes.
        this.unit_TeamRecordList.RemoveAll();

        var modeRecord = setInfo.GetModeRecordInfo();

        if (null != modeRecord)
        {
            // Each index from 0 to 14 is cast by the row into TeamRecordType, so the row order
            // follows that enum's numeric order.
            for (int i = 0; i < TeamRecordNum; i++)
            {
                var type = Integration.Record.Utility.TranslatePitcherRankRecordType(i);
                var datas = modeRecord.recRanking.GetTopPlayers(type, false, 5);

                if (null == datas)
                {
                    datas = new List<Season.TopRankerInfo>();
                }

                var unit = this.unit_TeamRecordList.AddItem<IntegrationTeamRecordItemUI>();
                if (null == unit)
                {
                    // If the list cannot supply a row, returning here also skips ResetPosition and
                    // the guide update for this call.
                    return;
                }

                unit.SetType(i);
                unit.Apply(modeRecord);

                this.unit_TeamRecordList.Reposition();
            }
        }

        // This runs even when the mode record is null, so an emptied list is still scrolled back
        // to its start.
        this.unit_TeamRecordList.ResetPosition();

        SetGuideString(setInfo);
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(this.transform, "LabelGx_WeeklyDesc", 940016);
    }
    
    private void SetGuideString(Integration.Record.SetInfo setInfo)
    {
        // A mode not listed here leaves the guide mark as it was.
        switch (setInfo.modeType)
        {
            case IntegrationRecordSubScene.Type.Season:
                {
                    uiGuide.Apply(100, 4);
                }
                break;
            case IntegrationRecordSubScene.Type.VersusAction:
                {
                    uiGuide.Apply(101, 4);
                }
                break;
            case IntegrationRecordSubScene.Type.VersusSimul:
                {
                    uiGuide.Apply(102, 4);
                }
                break;
        }
    }

    public void Enter()
    {
        SetActive(true);
        // The null check lets Enter run with no subscriber attached.
        if (null != this.onEnterEvent)
        {
            this.onEnterEvent();
        }
    }

    public void Execute()
    {

    }

    public void Exit()
    {
        SetActive(false);
    }
}
