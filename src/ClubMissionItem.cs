/*
 * Renders one club-mission row in a list and forwards its button presses. Init prepares the two
 * item icons and the fixed labels and colors. One of the Apply overloads then stores the mission's
 * UID, target scene and subScene, and fills in the title, reward text, description, progress
 * percent and which button is visible. Weekly missions read the same fields through
 * data.defaultData. The click handlers pass the stored values to owner-assigned callbacks, so
 * Apply must run before a click carries meaningful values.
 */
using UnityEngine;
using System;
using System.Text;
using Club;

[RequireComponent(typeof(UIDragScrollView))]
public class ClubMissionItem : UIBase
{
    /// <summary>
    /// Set by the owning list and called with the UID stored by Apply. While it is null, receive
    /// clicks do nothing.
    /// </summary>
    public Action<int> onClickRecieve { get; set; }
    /// <summary>
    /// Called with the stored scene and subScene. While it is null, move clicks do nothing.
    /// </summary>
    public Action<int, int> onClickMove { get; set; }
    
    [SerializeField] UILabel label_Receive;
    [SerializeField] UILabel label_Move;
    [SerializeField] UILabel label_Complete;
    [SerializeField] UILabel label_Percent;
    [SerializeField] UILabel label_PercentSymbol;

    [SerializeField] UISprite sprite_PercentBG;
    [SerializeField] UISprite sprite_MainBG;

    [SerializeField] UILabel label_Title;
    [SerializeField] UILabel label_Reward;

	[SerializeField] UILabel label_Desc;

	[SerializeField] Unit.ItemUnitUI itemUI_Item;
	[SerializeField] Unit.ItemUnitUI itemUI_Exp;

    [SerializeField] UIButton button_Receive;
    [SerializeField] UIButton button_Move;
    [SerializeField] UIButton button_Complete;

    /// <summary>
    /// These three fields are written only by SetData and read only by the two click handlers.
    /// </summary>
    private int uID;
    private int scene;
    private int subScene;

    public override void Init()
    {
        base.Init();

		if (null != itemUI_Item)
        {
            itemUI_Item.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            itemUI_Item.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
        }

		if (null != itemUI_Exp)
        {
            itemUI_Exp.SetToolTip(Singleton<ItemToolTip>.Inst, false);
            itemUI_Exp.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
        }

        SetStatic();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Club.MissionDailyData daily)
    {
        if (null != itemUI_Item)
			itemUI_Item.Apply(new ItemUnit(daily.data.rewardUID, daily.data.rewardCount), false);

		if (null != itemUI_Exp)
			itemUI_Exp.Apply(new ItemUnit(daily.data.expUID, daily.data.expCount), false);

		SetData(daily.uID, daily.data.scene, daily.data.subScene);
		SetTitle(daily.data.name);
		SetReward(daily.data.expUID, daily.data.expCount, daily.data.rewardUID, daily.data.rewardCount);
		// Progress is clamped to the mission's condition, so a count of 7 toward a goal of 5 shows
		// as 5/5 and 100 percent.
		SetDesc(daily.data.text, Math.Min(daily.condition, daily.data.condition), daily.data.condition);
		SetPercent(Math.Min(daily.condition, daily.data.condition), daily.data.condition);
		SetButton(daily.state);
    }

	public void Apply(Club.MissionWeeklyData weekly)
	{
		if (null != itemUI_Item)
			itemUI_Item.Apply(new ItemUnit(weekly.data.defaultData.rewardUID, weekly.data.defaultData.rewardCount), false);

		if (null != itemUI_Exp)
			itemUI_Exp.Apply(new ItemUnit(weekly.data.defaultData.expUID, weekly.data.defaultData.expCount), false);

		SetData(weekly.uID, weekly.data.defaultData.scene, weekly.data.defaultData.subScene);
		SetTitle(weekly.data.defaultData.name);
		SetReward(weekly.data.defaultData.expUID, weekly.data.defaultData.expCount, weekly.data.defaultData.rewardUID, weekly.data.defaultData.rewardCount);
		SetDesc(weekly.data.defaultData.text, Math.Min(weekly.condition, weekly.data.defaultData.condition), weekly.data.defaultData.condition);
		SetPercent(Math.Min(weekly.condition, weekly.data.defaultData.condition), weekly.data.defaultData.condition);
		SetButton(weekly.state);
	}

    private void SetStatic()
    {
		UIUtil.SetLabel(label_Receive, 951005, null);
		UIUtil.SetLabel(label_Move, 951006, null);
        UIUtil.SetLabel(label_Complete, 951007, null);
        UIUtil.SetLabel(label_PercentSymbol, "%", null);

		// Title and description colors come from different table entries depending on
		// Config.isSYVIZO.
		UIUtil.SetColor(label_Title, Config.isSYVIZO ? ContentsColorTBL.GetColor(12) : ContentsColorTBL.GetColor(20));
		UIUtil.SetColor(label_Desc, Config.isSYVIZO ? ContentsColorTBL.GetColor(11) : ContentsColorTBL.GetColor(5));
    }

    private void SetData(int uID, int scene, int subScene)
    {
        this.uID = uID;        
        this.scene = scene;
        this.subScene = subScene;
    }

    private void SetPercent(int curCount, int maxCount)
    {
        // Integer division truncates, so 2 of 3 gives 200 / 3 = 66. Because the caller clamps
        // curCount, a non-negative count yields at most 100.
        int percent = curCount * 100 / maxCount;
        UIUtil.SetLabel(label_Percent, percent.ToString(), null);
        UIUtil.SetColor(label_Percent, GetPercentLabelColor(percent));
        UIUtil.SetColor(label_PercentSymbol, GetPercentLabelColor(percent));

        UIUtil.SetColor(sprite_MainBG, GetColorByMainBG(percent));
        UIUtil.SetColor(sprite_PercentBG, GetColorByPercentBG(percent));
    }

    /// <summary>
    /// One color is used at exactly 0, another at 100 or more, and a third for anything in between.
    /// </summary>
    private Color GetPercentLabelColor(int percent)
    {
        if(percent == 0)
		    return ContentsColorTBL.GetColor(3);

        if(100 <= percent)
            return ContentsColorTBL.GetColor(12);
        else
            return ContentsColorTBL.GetColor(17);            
    }

    /// <summary>
    /// Both background colors ignore the percent and return fixed table entries.
    /// </summary>
    private Color GetColorByPercentBG(int percent)
    {
        return ContentsColorTBL.GetColor(8);
    }

    private Color GetColorByMainBG(int percent)
    {
        return ContentsColorTBL.GetColor(9);
    }

    private void SetTitle(string name)
    {
		UIUtil.SetLabel(label_Title, name, null);
    }

	private void SetTitle(int stringID)
	{
		UIUtil.SetLabel(label_Title, stringID, null);
	}

    private void SetReward(int expUID, int expCount, int rewardUID, int rewardCount)
    {
		ItemTBLData exp =ItemTBL.GetData(expUID);
		ItemTBLData item = ItemTBL.GetData(rewardUID);
		// Produces "expName xN / itemName xM", experience first, with names looked up in the item
		// table by UID.
		string s = string.Format("{0} x{1} / {2} x{3}", Manage.Utility.GetString(exp.itemName), expCount.ToString(), Manage.Utility.GetString(item.itemName), rewardCount.ToString());
        UIUtil.SetLabel(label_Reward, s, null);
    }

	private void SetDesc ( int textStringID, int curCount, int maxCount )
	{
        // The first line is the mission text formatted with the goal count. The second shows
        // clamped progress, for example "( 3/5 )".
        UIUtil.SetLabel(label_Desc, string.Format("{0}\n( {1}/{2} )", Manage.Utility.GetStringFormat(textStringID, maxCount), curCount, maxCount), null);
	}

    /// <summary>
    /// Each of Reward, Doing and Complete shows exactly one matching button. A state other than
    /// these three hides all of them.
    /// </summary>
    private void SetButton(Club.MissionState stat)
    {
        UIUtil.SetActive(button_Receive, (Club.MissionState.Reward == stat));
        UIUtil.SetActive(button_Move, (Club.MissionState.Doing == stat));
        UIUtil.SetActive(button_Complete, (Club.MissionState.Complete == stat));
    }

    public void OnClickReceive()
    {
        if(null != onClickRecieve)
            onClickRecieve(uID);
    }

    public void OnClickMove()
    {
        if(null != onClickMove)
            onClickMove(scene, subScene);
    }

    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
