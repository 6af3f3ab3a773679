/*
 * Fills one draft slot: it fetches a player card view under goCardRoot, shows the good-card
 * marker, moves the slot to a fixed local position, and labels it with a one-based slot number and
 * a lineup position name. Pitchers take the name from the slot index, and batters from pos cast to
 * PlayerPosition.
 */
using UnityEngine;

public class EffectDraftCardItem : MonoBehaviour
{
	[SerializeField] private UILabel label_LineupPosition;
	[SerializeField] private UILabel label_SlotNo;
	[SerializeField] private UISprite label_SlotNoBG;
	[SerializeField] private GameObject goCardRoot;
	[SerializeField] private GameObject prefab_Card;
	[SerializeField] private GameObject goGoodCard;

	private PlayerCardUI uiCard;

	public void Apply(PlayerBase player, int index, int pos)
	{
		uiCard = UIUtil.GetPrefab<PlayerCardUI>(goCardRoot, prefab_Card);
		uiCard.Apply (player);

		UIUtil.SetActive(goGoodCard, player.isGoodCard);

		if (player.isPitcher)
		{
			this.gameObject.transform.localPosition = new Vector3(900, 0, 0);

			UIUtil.SetLabel(label_SlotNo, (index + 1).ToString());
			UIUtil.SetLabel(label_LineupPosition, TeamManage.Utility.GetLineupItemPitcherName(index));

			// index is zero-based, so pitchers from the sixth slot on lose the number and its
			// background; the number text is still set first.
			if (index >= 5)
			{
				UIUtil.SetActive(label_SlotNo, false);
				UIUtil.SetActive(label_SlotNoBG, false);
			}
		}
		else
		{
			this.gameObject.transform.localPosition = new Vector3(900, 0, 0);

			UIUtil.SetLabel(label_SlotNo, (index + 1).ToString());
			UIUtil.SetLabel(label_LineupPosition, TeamManage.Utility.GetLineupItemBatterPositionName((PlayerPosition)pos));

			// Batters keep a visible number for the first nine slots, indexes 0 to 8.
			if (index >= 9)
			{
				UIUtil.SetActive(label_SlotNo, false);
				UIUtil.SetActive(label_SlotNoBG, false);
			}
		}
	}
}
