/*
 * Holds a fixed set of small member cells; Init hides all of them, and each Apply call shows the
 * cell at the given index and fills it with one user, ignoring indexes beyond the array.
 */
using UnityEngine;

public class ClubOnlineGroupItemUI : UIBase
{
	[SerializeField] ClubSmallMemberItemUI[] uiItems;

	public override void Init()
	{
		if (uiItems == null || 0 >= uiItems.Length)
			return;

		for (int i = 0; i < uiItems.Length; i++)
			uiItems[i].SetActive(false);
	}

	/// <summary>
	/// Cells not targeted by any Apply call stay hidden after Init.
	/// </summary>
	public void Apply(int idx, Club.User user)
	{
		if (uiItems == null || idx >= uiItems.Length)
			return;

		if (uiItems[idx] != null)
		{
			uiItems[idx].SetActive(true);
			uiItems[idx].Apply(user);
		}

	}
}
