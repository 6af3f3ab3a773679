/*
 * Draws one player card in a draggable scroll list and shows its player info and price. Apply
 * stores the player and draws the card unselected, and Refresh later replaces only the price. A
 * click hands the stored player to onSelectCard.
 */
using UnityEngine;

public class PackagePlayerCardItemUI : UIDragScrollView 
{
	public System.Action<PlayerBase>	onSelectCard;

	#region Inspector Variable
	[SerializeField] private UILabel		label_Price;
	[SerializeField] private UISprite		sprite_Bg;

	// 선수카드
	[SerializeField] private Unit.PlayerBaseUI playerBaseUI;
	#endregion

	// 데이터
	private PlayerBase		playerBase;
	private int				playerEnchant;
	private long			price;

	// Get/Set
	public PlayerBase PLAYER_BASE { get { return playerBase; } }
	/// <summary>
	/// Reads playerBase directly, so this needs a successful Apply call first.
	/// </summary>
	public int PLAYER_ID { get { return playerBase.playerID; } }

	public void Apply( PlayerBase player )
	{
		// A null player returns early, so the card keeps whatever it showed before.
		if ( null == player ) return;

		playerBase = player;
		SetDefaultUI();
		SetSelect( false );
		SetPlayerInfo( player );
		SetPlayerPrice( player.price );
	}

	/// <summary>
	/// Only the price label changes; the stored player and the selection highlight stay as they
	/// are.
	/// </summary>
	public void Refresh( long price )
	{
		SetPlayerPrice( price );
	}

	private void SetPlayerInfo( PlayerBase pBase )
	{
		playerBaseUI.Apply( pBase );
	}

	public void SetSelect( bool isActive )
	{
		UIUtil.SetActive( sprite_Bg, isActive );
	}

	private void SetPlayerPrice( long price )
	{
		UIUtil.SetLabel( label_Price, Manage.Utility.GetMoneyText( price, false ) );
	}

	private void SetDefaultUI()
	{
	}

	public void OnPlayerDetail( int id )
	{
	}

	// 선수 선택
    public void OnClick_SelectPlayer()
	{
		if ( null != onSelectCard )
		{
			// PLAYER_BASE is null here if Apply never got a non-null player.
			onSelectCard( PLAYER_BASE );
		}
	}

	public void OnPlaySound()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
	}
}
