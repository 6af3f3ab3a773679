/*
 * Tracks a staff card's current EXP against the level cap and the EXP it gives as material, with
 * max and materialEXP loaded from the EXP table by position, kind and grade. expRate and
 * expPercent are derived from current and max on each read.
 */
using UnityEngine;

public class StaffExp
{
	public StaffExp()
	{
	}

	/// <summary>
	/// StaffEditor화면에서 미리보기 KVP카드에 표시하고자 하는 EXP수치값
	/// </summary>
	public int	current	{ get; set; }
	public int	max	{ get; private set; }
	public int	materialEXP { get; private set; }

	/// <summary>
	/// 0.0 ~ 1.0f
	/// </summary>
	public float	expRate		{ get { return ExpRate(); } }

	/// <summary>
	/// 0 ~ 100%
	/// UI 표시시 사용.
	/// 만렙시 100% 로 표시하도록
	/// </summary>
	public float	expPercent	{ get { return ExpPercent(); } }

	public bool Apply(StaffData data, int grade)
	{
		if(data != null)
		{
			return Apply(data.position, data.kind, grade);
		}
		return false;
	}

	/// <summary>
	/// When no table row exists, false is returned and the previous max and materialEXP stay in
	/// place.
	/// </summary>
	public bool Apply(int position, int kind, int grade)
	{
		StaffExpData expData	= StaffExpTBL.GetData(position, kind, grade);
		if(expData == null)		return false;
		
		max						= expData.exp;
		materialEXP				= expData.materialExp;
		return true;
	}

	float ExpPercent() { return expRate * 100f; }

	float ExpRate()
	{
		// A max of 0 counts as full, so the rate is 1 and the percent 100.
		if(max == 0) return 1f;
		// Clamped to 0..1; for example, current 150 and max 100 gives 1.0, and current 30 and max
		// 120 gives 0.25.
		return Mathf.Clamp01((float)current / (float)max); 
	}
}
