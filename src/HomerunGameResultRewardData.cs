using UnityEngine;

/// <summary>
///	Homerun GameResult Group
/// </summary>
public class HomerunGameResultRewardData
{
	public int	pointMin;		// 보상 받을 포인트 범위
	public int	pointMax;		// 보상 받을 포인트 범위

	public int	rewardItem;		// 보상 아이템 ID
	public int	rewardItem_Value;	// 보상 아이템 수치

}
