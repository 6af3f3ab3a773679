/*
 * One grade button in the grade filter. Init writes the grade text and color into both the normal
 * widgets and the selected-state widgets. Apply shows the selected root only when the given grade
 * equals this button's gradeType. A click reports gradeType through onClickGrade with no sound and
 * no local change, so the selection changes only when Apply runs again.
 */
using System;
using UnityEngine;
using Manage;


/// <summary>
/// 필터>등급
/// FilterGradeItemUI.cs
/// </summary>
public class FilterGradeItemUI : UIBase
{
	public Action<PlayerFilter.GradeType> onClickGrade;

	[SerializeField]
	UILabel							label_Grade;
	[SerializeField]
	UISprite						sprite_BG;

	[SerializeField]
	GameObject						rootSelected;
	[SerializeField]
	UILabel							label_SelGrade;
	[SerializeField]
	UISprite						sprite_SelBG;

	[SerializeField]
	PlayerFilter.GradeType			gradeType;

	public override void Init()
	{
		base.Init();

		SetGrade();
		SetColor();
	}

	#region apply
	public void Apply(PlayerFilter.GradeType type)
	{
		SetSelected(type);
	}

	
	#endregion


	#region Event
	public void OnClickGrade()
	{
		if(onClickGrade != null)
		{
			onClickGrade(gradeType);
		}
	}

	/// <summary>
	/// Single-choice test: the button is selected only on exact equality with gradeType.
	/// </summary>
	void SetSelected(PlayerFilter.GradeType type)
	{
		SetSelected(type == gradeType);
	}

	void SetSelected(bool bActive)
	{
		UIUtil.SetActive(rootSelected, bActive);
	}
	#endregion

	
	void SetGrade()
	{
		UIUtil.SetLabel(label_Grade, GetGrade());
		UIUtil.SetLabel(label_SelGrade, GetGrade());
	}

	void SetColor()
	{
		Color	color = GetColor();

		UIUtil.SetColor(label_Grade, color);
		// The selected label stays white over the grade-colored selected background.
		UIUtil.SetColor(label_SelGrade, Color.white);

		UIUtil.SetColor(sprite_BG, color);
		UIUtil.SetColor(sprite_SelBG, color);
	}

	/// <summary>
	/// Letter grades show the enum name; for example, GradeType.B shows "B". None shows a table
	/// string, and Max or any other value shows "-".
	/// </summary>
	string GetGrade()
	{
		switch(gradeType)
		{
		case PlayerFilter.GradeType.F:
		case PlayerFilter.GradeType.E:
		case PlayerFilter.GradeType.D:
		case PlayerFilter.GradeType.C:
		case PlayerFilter.GradeType.B:
		case PlayerFilter.GradeType.A:
		case PlayerFilter.GradeType.S:
			return gradeType.ToString();
		case PlayerFilter.GradeType.None:
			return Utility.GetString(933331); // 전체
		case PlayerFilter.GradeType.Max:
			return "-";
		}

		return "-";
	}

	/// <summary>
	/// For None through S, the grade's int value picks a color id in PlayerDefinePitchColorTBL, and
	/// ContentsColorTBL turns that id into a color. Max and any other value give white.
	/// </summary>
	Color	GetColor()
	{
		switch(gradeType)
		{
		case PlayerFilter.GradeType.None:
		case PlayerFilter.GradeType.F:
		case PlayerFilter.GradeType.E:
		case PlayerFilter.GradeType.D:
		case PlayerFilter.GradeType.C:
		case PlayerFilter.GradeType.B:
		case PlayerFilter.GradeType.A:
		case PlayerFilter.GradeType.S:
			int colorID = PlayerDefinePitchColorTBL.GetColorID((int)gradeType);
			return ContentsColorTBL.GetColor(colorID);

		case PlayerFilter.GradeType.Max:
			return Color.white;
		}
		return Color.white;
	}
}
