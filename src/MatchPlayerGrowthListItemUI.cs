/*
 * Builds one row of the post-match player growth list from a single experience reward entry,
 * showing the player's year, name, enchant, position, level and before/after experience bars.
 * Apply looks the player up in PlayerTBL and fills the widgets only when the lookup succeeds. The
 * row keeps the entry's uID, which OnClickGrow passes to the row's callback and to a refresh
 * registration. That registration later calls RefreshButton to re-evaluate whether the grow button
 * is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchPlayerGrowthListItemUI : UIBase
{
	#region Editor

	[SerializeField] private	UILabel	label_Year;
	[SerializeField] private	UILabel	label_Name;
	[SerializeField] private	UILabel	label_Enchant;
	[SerializeField] private	UILabel	label_Position;
	[SerializeField] private	UILabel	label_Level;
	[SerializeField] private	UISprite	sprite_Year;
	[SerializeField] private	UISprite	sprite_Encahnt;
	[SerializeField] private	UIProgressBar	progressBar_ExpBefore;
	[SerializeField] private	UIProgressBar	progressBar_ExpAfter;
	[SerializeField] private	UIButton	button_Grow;
	[SerializeField] private	Unit.PlayerBaseUI	baseUI;

	public	dgOnUIEventArg1	onClickGrow		{ get; set; }
	#endregion Editor

	/// <summary>
	/// uID of the entry shown by this row; OnClickGrow passes it on and RefreshButton checks it.
	/// </summary>
	private int	uniqueID;

	#region UIBase

	public	override void	Init()
	{
		base.Init();
	}

	public	override void	Clear()
	{
		base.Clear();
	}

	#endregion UIBase

	public	void Apply(Match.GameReward.EXP exp, dgOnUIEventArg1 onClick)
	{
		Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
		
		// A null entry leaves the row untouched. With a pID of zero or less, or a table miss,
		// uniqueID and the callback are still stored but no labels are filled.
		if(null != exp)
		{
			uniqueID = exp.uID;
			var pData = 0 < exp.pID ? PlayerTBL.GetData(exp.pID) : null;
			
			if(null != pData)
			{
				SetPlayerInfo(exp, pData);
				SetEnableButton(exp.uID);
			}
			
			this.onClickGrow = onClick;
		}
	}

	void SetPlayerInfo(Match.GameReward.EXP exp, PlayerData pData)
	{
		SetYear(pData);

		// Name
		UIUtil.SetLabel(label_Name, pData.name);

		SetEnchant(exp.enchant, exp.limitBreak);

		// Position
		UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionNameENG((PlayerPosition)exp.position));

		SetLevelAndExpProgressBar(exp);
	}

	private void SetYear(PlayerData pData)
	{
		UIUtil.SetLabel(label_Year, Card.Utility.GetYearText(pData));
		Card.Utility.SetCardIcon(sprite_Year, Card.Utility.GetYearIcon(pData, UnitEnum.Size.Large));
	}

	private void SetEnchant(int enchant, int limitBreak)
	{
		baseUI.SetPlayerEnchantEx(enchant, limitBreak);
	}

	private void SetLevelAndExpProgressBar(Match.GameReward.EXP exp)
	{
		int cardKind = exp.cardKind;
		// exprEnd is the experience before this reward was added (e.g. totalExp 1500, addExp 300
		// gives 1200); exprStart is the total after it.
		int exprEnd = exp.totalExp - exp.addExp;
		var levelEnd = Manage.Utility.GetPlayerLevelByExp(cardKind, exprEnd, exp.breakValue);
		var progressEnd = Manage.Utility.GetExpRateAtPlayerLevel(cardKind, exprEnd, levelEnd, exp.breakValue);

		var exprStart = exp.totalExp;
		var levelStart = Manage.Utility.GetPlayerLevelByExp(cardKind, exprStart, exp.breakValue);
		var progressStart = Manage.Utility.GetExpRateAtPlayerLevel(cardKind, exprStart, levelStart, exp.breakValue);

		// The level label shows the level after the reward and uses Color_20 only when the
		// pre-reward level is lower, i.e. this match produced a level-up.
		var isChangeLevel = levelEnd < levelStart ? true : false;

		UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat(900209, levelStart), isChangeLevel ? CustomColor.Color_20 : CustomColor.Color_11);
		// progressBar_ExpBefore shows the fill at the pre-reward experience and
		// progressBar_ExpAfter shows the fill at totalExp, so together they display the gain.
		UIUtil.SetProgressBar(progressBar_ExpBefore, progressEnd);
		UIUtil.SetProgressBar(progressBar_ExpAfter, progressStart);
	}

	void	SetEnableButton(int uID)
	{
		RefreshButton(uID);
	}
	public	void	OnClickGrow()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Removing the fixed key before registering leaves the Player_Growth refresh bound to this
		// row's RefreshButton and uniqueID, the row clicked most recently.
		RefreshUI.Remove("GameMode_PlayerGrowth");
		RefreshUI.Register<int>("GameMode_PlayerGrowth", RefreshType.Player_Growth, RefreshButton, uniqueID);

		if(null != onClickGrow)
			onClickGrow(uniqueID);
	}

	/// <summary>
	/// Called directly from Apply and through the refresh registration; the grow button is enabled
	/// only while training-point growth is possible for this uID.
	/// </summary>
	public void RefreshButton(int uID)
	{
		App.Utility.Assert(uID == uniqueID);

		// Button
		UIUtil.SetButton(button_Grow, Manage.Utility.IsEnableTranningPointUP(uniqueID));
	}
}
