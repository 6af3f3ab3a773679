/*
 * Draws the survival main info panel: an emblem picked by win count, a row of lose slots, an
 * optional retry count and a formatted win count. InitLoseUI has to run before Apply for the lose
 * slots to change, because SetLoseUI skips every slot whose isVisible was never set to true. Apply
 * sets the win emblem, lose marks, retry label and win count group in that order.
 */
using System;
using UnityEngine;

public class SurvivalMainInfoUI : UIBase
{
    public Action onClickViewLineup;

    [SerializeField] private Unit.StringUIs stringUIs;                  //固定文言リンク

    [SerializeField] private UISprite sprite_Emblem;
    [SerializeField] private WinCountGroupUI uiWinCountGroup = null;

    [SerializeField] private UILabel label_RetryCount;
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private SurvivalLoseUI[] loseUI;



    public override void Init()
    {
        base.Init();

        if (null != uiWinCountGroup)
        {
            uiWinCountGroup.Init();
        }

        SetStaticUIs();
    }

    private void SetStaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 917014);
    }

    public void Apply(int winCount, int loseCount, int restartCount, bool isRestartValid) 
    {
        SetWinUI(winCount);
        SetLoseUI(loseCount);
        SetRetryUI(restartCount, isRestartValid);
        SetWinCountGroup(winCount);
    }

    /// <summary>
    /// Does nothing when fewer slots exist than maxLoseCount. Otherwise the first maxLoseCount
    /// slots are shown with a background, the rest are hidden, and the grid is repositioned.
    /// Example: 10 slots with the default 8 shows slots 0 to 7.
    /// </summary>
    public void InitLoseUI(int maxLoseCount = 8)
    {
        if (loseUI.Length < maxLoseCount)
        {
            return;
        }

        for(int i = 0; i < loseUI.Length; i++)
        {
            bool bVisible = (i < maxLoseCount);
            loseUI[i].SetActive(bVisible);
            loseUI[i].Init(bVisible);
        }

        uiGrid.Reposition();
    }

    /// <summary>
    /// Marks the first loseCount visible slots. With loseCount 2, only slots 0 and 1 get the
    /// foreground and the rest are cleared.
    /// </summary>
    private void SetLoseUI(int loseCount)
    {
        for(int i = 0; i < loseUI.Length; i++)
        {
            if (!loseUI[i].isVisible)
            {
                continue;
            }
            bool bActive = (i < loseCount);
            loseUI[i].Apply(bActive);
        }
    }

    private void SetWinUI(int winCount)
    {
        // When the table has no entry for this win count, the previous emblem sprite stays.
        var data = SurvivalEmblemTBL.GetData(winCount);
        if(null != data)
        {
            UIUtil.SetSprite(sprite_Emblem, data.embliemName, false);
        }
    }

    private void SetWinCountGroup(int winCount)
    {
        if (null != uiWinCountGroup)
        {
            uiWinCountGroup.Apply(winCount);
        }
    }

    /// <summary>
    /// The label is hidden when the restart is not valid, and is formatted with the count only
    /// while it is valid.
    /// </summary>
    private void SetRetryUI(int retryCount, bool isValid)
    {
        if(null != label_RetryCount)
        {
            UIUtil.SetActive(label_RetryCount, isValid);
            if(isValid)
            {
                UIUtil.SetLabel(label_RetryCount, Manage.Utility.GetStringFormat(917002, retryCount));
            }
        }
    }


    public void OnClickViewLineup()
    {
        if(null != onClickViewLineup) 
        {
            onClickViewLineup();
        }
    }


    //--------------------------------------------------------------------------------
    [Serializable]
    public class WinCountGroupUI 
    {
        [SerializeField] private UILabel label_WinCount = null;


        public void Init()
        {
        }

        public void Apply(int winCount) 
        {
            UIUtil.SetLabel(label_WinCount, Manage.Utility.GetStringFormat(903009, Manage.Utility.GetMoneyText(winCount)));
        }
    }


    //--------------------------------------------------------------------------------
    [Serializable]
    public class SurvivalLoseUI
    {
        [SerializeField] private GameObject root = null;
        [SerializeField] private UISprite sprite_Background = null;   // 패배 배경
        [SerializeField] private UISprite sprite_Foreground = null;   // 패배

        // Property
        public bool isVisible {get;private set;}
        public bool isActive { get; private set; }

        /// <summary>
        /// Shows the background only for visible slots and always clears the foreground, so a fresh
        /// slot reads as not lost.
        /// </summary>
        public void Init(bool isVisible)
        {
            this.isVisible = isVisible;
            UIUtil.SetActive(sprite_Background, isVisible);
            UIUtil.SetActive(sprite_Foreground, false);
        }

        public void Apply(bool isActive) 
        {
            this.isActive = isActive;
            UIUtil.SetActive(sprite_Foreground, isActive);
        }



        public void SetActive(bool isActive)
        {
            root.SetActive(isActive);
        }
    }
}
