/*
 * Six public integer fields with no behaviour, and no code here fills them.
 */
using UnityEngine;

public class StaffDefineCaseData
{
	public int		staffType;
	public int		staffKind;
	public int		verifyType;
	public int		GradeUpPossibility;
	public int		kindUpPossibility;
	public int		ReleasePossibility;
}
