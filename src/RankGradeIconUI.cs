/*
 * Draws one rank-grade badge (emblem icon, mark, optional top-rank number and grade name) from a
 * row of the versus grade table. Callers either pass that row directly or pass a point value; with
 * a point value, the stored modeType picks the table's mode and the row is looked up before the
 * same drawing path runs. Drawing from a row also overwrites modeType with the row's own mode, so
 * later point-only calls follow it.
 */
using System;
using UnityEngine;

[Serializable]
public class RankGradeIconUI
{
	[SerializeField]
	private RankGradeIconUI.GameModeType modeType;

	[SerializeField]
	private UISprite sprite_Icon;

	[SerializeField]
	private UISprite spriet_Mark;

	[SerializeField]
	private UILabel label_TopRank;

	[SerializeField]
	private UILabel label_Name;

	public RankGradeIconUI()
	{
	}

	public void Apply(VersusUserGroupPointData pointData, int rank = 0)
	{
		// A null row hides all four widgets; VersusModeDetailInfoUI relies on this to hide a
		// previous or next grade that has no row.
		if (pointData == null)
		{
			this.SetActive(false);
		}
		else
		{
			this.SetActive(true);
			this.modeType = this.GetGameModeType(pointData.modeType);
			// SetActive(true) above re-shows the icon, so a failed emblem lookup must hide it
			// again here; the mark's lookup result is not checked.
			if (!Manage.Utility.SetGradeEmblemAtlas(this.sprite_Icon, pointData.classIcon, UnitEnum.IconSize.IconSize_64))
			{
				UIUtil.SetActive(this.sprite_Icon, false);
			}
			this.sprite_Icon.MakePixelPerfect();
			Manage.Utility.SetGradeEmblemAtlas(this.spriet_Mark, pointData.classMark_S, UnitEnum.IconSize.IconSize_64);
			this.spriet_Mark.MakePixelPerfect();
			// The rank number appears only for a top-rank grade with 0 < rank <= topCutRank; e.g.
			// with topCutRank 100, rank 37 shows "37", while rank 0 or 150 leaves the label empty.
			if ((!pointData.isTopRank || rank > pointData.topCutRank || 0 >= rank ? false : true))
			{
				UIUtil.SetLabel(this.label_TopRank, rank, null);
			}
			else
			{
				UIUtil.SetLabel(this.label_TopRank, string.Empty, null);
			}
			UIUtil.SetLabel(this.label_Name, pointData.classNameStringID, null);
		}
	}

	public void Apply(RankGradeIconUI.GameModeType type, int point, int rank = 0)
	{
		// The mode must be set first because Apply(int, int) picks its path from modeType.
		this.SetGameModeType(type);
		this.Apply(point, rank);
	}

	public void Apply(int point, int rank = 0)
	{
		// Versus modes look up the row for the point and redraw through
		// Apply(VersusUserGroupPointData, int); the Season path receives only the point.
		if (this.isVersus)
		{
			this.SetVersusMode(point, rank);
		}
		if (this.isSeason)
		{
			this.SetSeasonMode(point);
		}
	}

	public void SetActive(bool bActive)
	{
		UIUtil.SetActive(this.sprite_Icon, bActive);
		UIUtil.SetActive(this.spriet_Mark, bActive);
		UIUtil.SetActive(this.label_TopRank, bActive);
		UIUtil.SetActive(this.label_Name, bActive);
	}

	public void SetGameModeType(RankGradeIconUI.GameModeType type)
	{
		this.modeType = type;
	}

	private void SetSeasonMode(int point)
	{
	}

	private void SetVersusMode(int rankPoint, int rank = 0)
	{
		Versus.eModeType vsModeType = this.GetVsModeType();
		this.Apply(VersusUserGroupPointTBL.GetData(vsModeType, rankPoint), rank);
	}

	/// <summary>
	/// Season has no versus mode and maps to eModeType.Max.
	/// </summary>
	private Versus.eModeType GetVsModeType()
	{
		switch (this.modeType)
		{
			case RankGradeIconUI.GameModeType.VsAction:
			{
				return Versus.eModeType.Action;
			}
			case RankGradeIconUI.GameModeType.VsSimul:
			{
				return Versus.eModeType.Simulation;
			}
			default:
			{
				return Versus.eModeType.Max;
			}
		}
	}

	/// <summary>
	/// Any mode other than Simulation, including unknown values, maps to VsAction.
	/// </summary>
	private RankGradeIconUI.GameModeType GetGameModeType(Versus.eModeType type)
	{
		switch (type)
		{
			case Versus.eModeType.Action:
			{
				return RankGradeIconUI.GameModeType.VsAction;
			}
			case Versus.eModeType.Simulation:
			{
				return RankGradeIconUI.GameModeType.VsSimul;
			}
			default:
			{
				return RankGradeIconUI.GameModeType.VsAction;
			}
		}
	}

	private bool isSeason
	{
		get
		{
			RankGradeIconUI.GameModeType gameModeType = this.modeType;
			if (gameModeType == RankGradeIconUI.GameModeType.Season)
			{
				return true;
			}
			return false;
		}
	}

	private bool isVersus
	{
		get
		{
			switch (this.modeType)
			{
				case RankGradeIconUI.GameModeType.VsAction:
				case RankGradeIconUI.GameModeType.VsSimul:
				{
					return true;
				}
			}
			return false;
		}
	}

	public enum GameModeType
	{
		VsAction,
		VsSimul,
		Season
	}
}
