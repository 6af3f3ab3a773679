/*
 * Lobby screen root: Init builds the select panel from its prefab under goRoot_RecruitLobby, Apply
 * refreshes it, and button reports and back presses are passed up to the owner's callbacks.
 */
using UnityEngine;

public class PlayerRecruitLobbySceneUI : UIBase
{
	public enum ButtonType
	{
		Auction,
		Scout,
		PlayerPiece,
		PlayerDraft,

		/// <summary>
		/// Counts the button types; loops run up to it and lobby items use it as the unset value.
		/// </summary>
		Max
	}

	public delegate void	dgOnClickScene( ButtonType type );
	public dgOnClickScene	onClickScene { get; set; }
	public dgOnClickEvent	onClickBack { get; set; }

	[SerializeField] private GameObject			goRoot_RecruitLobby			= null;
	private PlayerRecruitLobbySelectUI			uiLobbySelect				= null;


	public override void Init()
	{
		base.Init();

		this.uiLobbySelect = MakeUI<PlayerRecruitLobbySelectUI>( this.goRoot_RecruitLobby, new UIResc( AppResc.prefab_PRLobbySelect ) );
	}

	public void Apply()
	{
		if( this.uiLobbySelect != null )
		{
			uiLobbySelect.Apply();
			uiLobbySelect.onClickScene	= OnClickScene;
		}
	}

	public void OnClickScene( ButtonType type )
	{
		if( onClickScene != null )
			onClickScene( type );
	}

	public void OnClickBack()
	{
		if( onClickBack != null )
			onClickBack();
	}
}
