/*
 * Describes one ranking reward band for a mode and rank kind: a rank range, an icon, a money
 * reward and two item rewards, identified by a packed key.
 */
using UnityEngine;

public class VersusNewResultRewardData
{
	public Versus.eModeType		modeType;
	public Versus.eRankKind		rankKind;
	public int					rankMin;
	public int					rankMax;

	public string				rankIcon;

	public long					rewardMoney;

	public int					rewardItemId1;
	public int					rewardItemValue1;
	public int					rewardItemId2;
	public int					rewardItemValue2;

	public int uniqueKey				{ get { return MakeKey(modeType, rankKind); } }

	/// <summary>
	/// The mode goes into the bits above 16 and the kind into the low 16 bits: mode 1 with kind 2
	/// gives 65538.
	/// </summary>
	public static int MakeKey(Versus.eModeType type, Versus.eRankKind kind) { return ((int)type << 16) | (int)(kind); }
}
