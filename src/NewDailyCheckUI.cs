/*
 * Attendance page for new and returning users. Apply stores the gift list and rebuilds one pooled
 * Element_Daily per entry, keyed by day. On a first open with days still unreceived it sends a
 * comeback update request; otherwise it shows each entry's stored isCheck state. AdjustCheck(int)
 * marks earlier days, plays the effect on today and sets effectCheck. That flag blocks closing
 * until the cell's animation ends and EndCheckEffect shows the day's reward in a dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewDailyCheckUI : UIBase
{
    #region Variables
    [SerializeField] private UIGrid grid_List = null;
    [SerializeField] private GameObject element_Daily = null;
    [SerializeField] private UIScrollView sv = null;
    [SerializeField] private UILabel label_OKTitle = null;
    [SerializeField] private UIButton btn_OK = null;
    [SerializeField] private UILabel label_Guide = null;
    public dgOnUIEventArg1 onClickElement = null;

    /// <summary>
    /// Maps day number to cell object. Keys are list positions starting at 1.
    /// </summary>
    private Dictionary<int, GameObject> dailyObjList = null;
    /// <summary>
    /// True from AdjustCheck(int) until EndCheckEffect; while it is set, the page and the box
    /// refuse to close.
    /// </summary>
    private bool effectCheck = false;
    private GameObjectPool goPool_Daily = null;
    /// <summary>
    /// The day last checked. EndCheckEffect reads the reward at loginCount - 1.
    /// </summary>
    private int loginCount = 0;

    // 출석부 정보 
    private List<NewDailyGiftTBLData> m_dailyList { get; set; }
    #endregion

    #region Properties
    // UI 상태
    public bool firstOpen { get; private set; }
    #endregion

    #region Implement methods
    public override void Init()
    {
        base.Init();

        if (null == dailyObjList)
        {
            dailyObjList = new Dictionary<int, GameObject>();
        }

        if (null == goPool_Daily)
        {
            goPool_Daily = GameObjectPool.MakeComponent(gameObject, element_Daily, 30, 1);
        }

        UIUtil.SetLabel(label_Guide, eTEXTID.STR_DAILY_19, CustomColor.Color_10);
        UIUtil.SetLabel(label_OKTitle, eTEXTID.STR_CONFIRM);
    }

    public override void Clear()
    {
        // Drops the map, and Init creates a new one, so Init must run before the next Apply.
        dailyObjList.Clear();
        dailyObjList = null;

        base.Clear();
    }

    public override bool Shuts()
    {
        if (!effectCheck)
        {
            OnClick_Close();
        }

        return true;
    }
    #endregion

    //! 출석부 리스트 정보 적용
    public void Apply(int nLoginCount ,List<NewDailyGiftTBLData> listGift, int userCase, bool firstOpen = true, bool isPlayCheckEffect = true)
    {
        this.firstOpen = firstOpen;

        m_dailyList = listGift;
        loginCount = nLoginCount;

        // 타입에 따른 텍스트 변경
        Apply_GuideText(userCase);

        Apply_RewardList();

        // With 3 received out of a 7-day list on first open, the update is sent. With 7 out of 7,
        // or on a later open, stored states are shown instead.
        if (firstOpen &&  nLoginCount < listGift.Count)
        {
            Net.GProtocol.OnSend_R_DAILY_UPDATE_COMEBACK();
        }
        else
            AdjustCheck();
    }

    /** 타입에 따른 텍스트 변경*/
    private void Apply_GuideText(int userCase)
    {
        if(userCase == (int)DailyCheckBoxUI.RemainTime.UserType.NEW)
            UIUtil.SetLabel(label_Guide, eTEXTID.STR_DAILY_19, CustomColor.Color_10);
        else if (userCase == (int)DailyCheckBoxUI.RemainTime.UserType.RETURN)
            UIUtil.SetLabel(label_Guide, eTEXTID.STR_DAILY_58, CustomColor.Color_10);
    }

    /** 출석부 리스트 정보 적용 */
    private void Apply_RewardList()
    {
        // Returns the previous cells to the pool before rebuilding.
        if (null != goPool_Daily)
        {
            goPool_Daily.Remove(grid_List.gameObject);
        }

        dailyObjList.Clear();

        SetScrollViewState(true);

        /// Create 아이템
        for (int i = 0; i < m_dailyList.Count; ++i)
        {
            var data = m_dailyList[i];

            var obj = MakePoolElement(grid_List.gameObject, data);

            if (null != obj)
            {
                var elementDaily = obj.GetComponent<Element_Daily>();

                // The key is position i+1 while AdjustCheck looks cells up by nDay, so the list
                // must be in day order starting at 1.
                elementDaily.day = i + 1;
                dailyObjList.Add(elementDaily.day, obj);
            }
        }

        grid_List.repositionNow = true;
        SetScrollViewState(false);  // Grid reposition을 마친 이후 스크롤뷰 초기화. ClipRegion
    }

    private void SetScrollViewState(bool state)
    {
        if (null != sv)
        {
            sv.enabled = state;
        }
    }

    private GameObject MakePoolElement(GameObject grid, NewDailyGiftTBLData data)
    {
        GameObject obj = goPool_Daily.AddChild(grid);

        if (null == obj)
            return null;

        Element_Daily eleDaliy = obj.GetComponent<Element_Daily>();

        if (null != eleDaliy)
        {
            eleDaliy.Apply(data.nItemUID, data.nItemValue);
            eleDaliy.ActiveCheck(false);
            eleDaliy.ActiveCheck_Effect(false);
            eleDaliy.endCheckAnimation = EndCheckEffect;

            UIUtil.SetLabel(eleDaliy.label, string.Format(Manage.Utility.GetString(eTEXTID.STR_DAY), data.nDay));
            // Every seventh day gets a different label color.
            UIUtil.SetColor(eleDaliy.label, data.nDay % 7 == 0 ? CustomColor.Color_07 : CustomColor.Color_04);
            
            UIUtil.SetColor(eleDaliy.sprite, GetTitleColor(data));
            UIUtil.SetActive(eleDaliy.sprite_BorderEdge, false);
            UIUtil.SetActive(eleDaliy.efx_MaxGroup, false);
        }
        return obj;
    }

    /// <summary>
    /// With today 3, days 1 and 2 are shown checked, day 3 plays the effect and later days are
    /// unchecked. effectCheck stays true until the effect's end callback.
    /// </summary>
    public void AdjustCheck(int today)
    {
        loginCount = today;
        effectCheck = true;

        foreach (var data in m_dailyList)
        {
            GameObject obj = null;
            dailyObjList.TryGetValue(data.nDay, out obj);

            if (null == obj)
                continue;

            Element_Daily eleDaliy = obj.GetComponent<Element_Daily>();

            if (null == eleDaliy)
                continue;
        
            if (eleDaliy.day == today)
            {
                eleDaliy.ActiveCheck_Effect(true);
            }
            else
            {
                eleDaliy.ActiveCheck(eleDaliy.day < today ? true : false);
                eleDaliy.ActiveCheck_Effect(false);
            }
        }
    }

    /// <summary>
    /// Shows saved isCheck states with no effect and leaves effectCheck unchanged.
    /// </summary>
    public void AdjustCheck()
    {
        foreach (var data in m_dailyList)
        {
            GameObject obj = null;
            dailyObjList.TryGetValue(data.nDay, out obj);

            if (null == obj)
                continue;

            Element_Daily eleDaliy = obj.GetComponent<Element_Daily>();

            if (null == eleDaliy)
                continue;

            eleDaliy.ActiveCheck(data.isCheck);
            eleDaliy.ActiveCheck_Effect(false);
        }
    }

    /// <summary>
    /// For loginCount within the list, shows that day's reward (loginCount 3 reads entry 2) in a
    /// dialog worded for new or returning users. Basic users get no dialog.
    /// </summary>
    private void EndCheckEffect()
    {
        effectCheck = false;

        if (m_dailyList.Count < loginCount || loginCount < 0)
            return;

        var data = m_dailyList[loginCount - 1];

        if (null == data)
            return;

        if (Singleton<UserBase>.Inst.newDailyData.userCase == (int)DailyCheckBoxUI.RemainTime.UserType.NEW)
            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, data.nItemUID, data.nItemValue, MsgType.Ok, null, NotiType.Notification, null, string.Format(Manage.Utility.GetString(eTEXTID.STR_DAILY_20), loginCount));
        else if (Singleton<UserBase>.Inst.newDailyData.userCase == (int)DailyCheckBoxUI.RemainTime.UserType.RETURN)
            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, data.nItemUID, data.nItemValue, MsgType.Ok, null, NotiType.Notification, null, string.Format(Manage.Utility.GetString(eTEXTID.STR_DAILY_59), loginCount));
    }

    public bool ActiveEffectCheck()
    {
        return effectCheck;
    }

    public void OnClick_Close()
    {
        if (!effectCheck)
        {
            SetActive(false);
        }
    }

    /// <summary>
    /// Gives the color id for a day's sprite. Days 7 and 14 use 20, multiples of 7 from 21 on (21/7
    /// = 3 &gt; 2) use 12, and all other days use 8.
    /// </summary>
    private Color GetTitleColor(NewDailyGiftTBLData data)
    {
        if (data.nDay % 7 == 0)
        {
            if (2 < data.nDay / 7)
            {
                return ContentsColorTBL.GetColor(12);
            }
            else
            {
                return ContentsColorTBL.GetColor(20);
            }
        }
        return ContentsColorTBL.GetColor(8);
    }
}
