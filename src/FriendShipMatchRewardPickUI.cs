/// <summary>
/// Reward pick page of the friendship match result: the same page as the versus match's (pick one
/// of the cards for the match reward; Next shows once a card is picked), on its own prefab.
/// </summary>
public class FriendShipMatchRewardPickUI : VersusMatchRewardPickUI
{
}
