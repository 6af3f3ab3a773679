/*
 * One row of the daily mission list. It is filled either from a regular MissionDailyData or from
 * the daily event data, and it reports button clicks back through the stored action. Both Apply
 * overloads first look up the reward item and stop early if the item table has no entry. Otherwise
 * they set the texts, the reward icon, a completion percentage with its colour band, and which
 * button in the array is visible. The event overload stores null as data, so OnBtnClick hands null
 * to the callback, and the caller uses that to recognise the event row.
 */
using System;
using UnityEngine;

public class DailyMissionItem : UIDragScrollView
{
    [SerializeField]
    UILabel[] label;

    [SerializeField]
    UILabel[] label_complete;

    [SerializeField]
    UILabel label_title;

    [SerializeField]
    UILabel label_reward;

    [SerializeField]
    UILabel label_desc;

    [SerializeField]
    UISprite[] sprite_bg;

    [SerializeField]
    Unit.ItemUnitUI itemUI;

    [SerializeField]
    UIButton[] button;

    Action<MissionDailyData> action;
    MissionDailyData data;

    public void Awake()
    {
        // The three static labels and the title and description colours are set once per instance.
        // This class disables button[2] here and never enables it again.
        UIUtil.SetLabel(label[0], 951005);
        UIUtil.SetLabel(label[1], 951006);
        UIUtil.SetLabel(label[2], 951007);

        var titleColor = Config.isSYVIZO == true ? ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title7) : ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title6);
        var descColor =  Config.isSYVIZO == true ? ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title3) : ContentsColorTBL.GetColor(ContentsColorTBL.Key.Description7);

        UIUtil.SetColor(label_title,titleColor);
        UIUtil.SetColor(label_desc, descColor);

        button[2].isEnabled = false;    // 온라인 이벤트인 경우 버튼 클릭 못함

    }

    /// <summary>
    /// 일일 이벤트 퀘스트용 apply
    /// </summary>
    /// <param name="_data">data</param>
    /// <param name="_action">클릭 행동</param>
    public void Apply(MissionDailyEventData _data, Action<MissionDailyData> _action)
    {
        action = _action;
        // Clearing data makes OnBtnClick report null for the event row.
        this.data = null;

        ItemTBLData itemData = ItemTBL.GetData(_data.nEventItemUID);
        if (null == itemData)
            return;

        UIUtil.SetLabel(label_title, Manage.Utility.GetStringFormat(951008, _data.nMaxCount));
        UIUtil.SetLabel(label_desc, Manage.Utility.GetStringFormat(951009, _data.nMaxCount, _data.nCurCount, _data.nMaxCount));
        UIUtil.SetLabel(label_reward, Manage.Utility.GetString(itemData.itemName) + " x" + _data.nEventItemCount.ToString());

        if (null != itemUI)
        {
            itemUI.SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.Apply(new ItemUnit(itemData.uID));
        }

        for (int i = 0; i < button.Length; i++)
            button[i].gameObject.SetActive(false);

        // The integer percentage truncates: 3 of 10 gives 30, and any count at or above the
        // maximum gives 100 or more.
        int comPrecent = _data.nCurCount * 100 / _data.nMaxCount;

        // 이벤트 퀘스트용 정책 적용
        button[0].isEnabled = false;

        // button[0] was disabled just above and is enabled again only in the completed branch, so
        // the event reward can be claimed only at 100 percent or more.
        if (comPrecent == 0)
        {
            label_complete[0].color = CustomColor.Color_03; // fontColor7A7689
            label_complete[1].color = CustomColor.Color_03; // fontColor7A7689
            sprite_bg[0].color = CustomColor.Color_08; // bg303030
            sprite_bg[1].color = CustomColor.Color_09; // bg494949
        }
        else if (comPrecent >= 100)
        {
            label_complete[0].color = CustomColor.Color_12; //fontColorF3619C
            label_complete[1].color = CustomColor.Color_12; //fontColorF3619C
            sprite_bg[0].color = CustomColor.Color_08; // bg303030
            sprite_bg[1].color = CustomColor.Color_09; // bg494949
            button[0].isEnabled = true;
        }
        else
        {
            label_complete[0].color = CustomColor.Color_17; //fontColor
            label_complete[1].color = CustomColor.Color_17; //fontColor
        }
        // Whichever branch ran, the event row's background ends with these two fixed colours.
        sprite_bg[0].color = new Color(54f/255, 21f/255, 63f/255);       //bg36153F
        sprite_bg[1].color = new Color(78f/255, 49f/255, 86f/255);         //bg4E3156

        UIUtil.SetLabel(label_complete[0], comPrecent.ToString());

        // Only button[0] is shown for the event row, because the loop above hid all buttons.
        button[0].gameObject.SetActive(true);

    }

    public void Apply(MissionDailyData _data, Action<MissionDailyData> _action)
    {
        data = _data;
        action = _action;
        // Regular rows take the reward from nReward_Item. If the table has no entry, the method
        // returns and the row keeps its earlier content.
        ItemTBLData itemTblData = ItemTBL.GetData(data.m_data.nReward_Item);

        if (null == itemTblData)
            return;
        UIUtil.SetColor(sprite_bg[0], ContentsColorTBL.GetColor(ContentsColorTBL.Key.Panel6));
        UIUtil.SetColor(sprite_bg[1], ContentsColorTBL.GetColor(ContentsColorTBL.Key.Panel7));

        UIUtil.SetLabel(label_title, data.m_data.szMission_Name);
        UIUtil.SetLabel(label_desc, string.Format("{0} ( {1}/{2} )", Manage.Utility.GetString(data.m_data.szMission_Text), data.nCurCount, data.m_data.nMission_Condition));

        UIUtil.SetLabel(label_reward, Manage.Utility.GetString(itemTblData.itemName) + " x" + data.m_data.nReward_Count);

        if (null != itemUI)
        {
            itemUI.SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.Apply(new ItemUnit(itemTblData.uID));
        }

        for (int i = 0; i < button.Length; i++)
            button[i].gameObject.SetActive(false);

        // This is the same truncating percentage, measured against nMission_Condition: 7 of 10
        // gives 70.
        int comPrecent = data.nCurCount * 100 / data.m_data.nMission_Condition;

        if (comPrecent == 0)
        {
            UIUtil.SetColor(label_complete[0], ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title10));
            UIUtil.SetColor(label_complete[1], ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title10));
        }
        else if (comPrecent >= 100)
        {
            UIUtil.SetColor(label_complete[0], ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title7));
            UIUtil.SetColor(label_complete[1], ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title7));
        }
        else
        {
            UIUtil.SetColor(label_complete[0], ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title9));
            UIUtil.SetColor(label_complete[1], ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title9));
        }

        UIUtil.SetLabel(label_complete[0], comPrecent.ToString());

        // Regular rows always enable button[0], which undoes the disabling done by an earlier
        // event Apply on the same row.
        button[0].isEnabled = true;

        // eState is used directly as a button index, so the array needs a slot for the numeric
        // value of every state that can occur.
        button[(int)data.eState].gameObject.SetActive(true);

        // 미션성공시 데이터가 Fail되는 문제 
        if (_data.m_data.isFinishMission == true && data.eState == MissionDailyData.MissionDailyState.Doing)
        {
            // For a finished mission that is still in Doing state, the state button is swapped for
            // a disabled button[0], and the row gets the fixed completed background.
            button[0].gameObject.SetActive(true);
            button[0].isEnabled = false;
            button[(int)data.eState].gameObject.SetActive(false);

            sprite_bg[0].color = new Color(54f / 255, 21f / 255, 63f / 255);       //bg36153F
            sprite_bg[1].color = new Color(78f / 255, 49f / 255, 86f / 255);         //bg4E3156
        }
    }


    public void OnBtnClick()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // action is called without a null check, so an Apply must run before the button can be
        // clicked.
        action(data);
    }
}
