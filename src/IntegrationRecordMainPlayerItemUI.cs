/*
 * Drives one row of a ranked player-record list. Reset puts the row into its empty layout, fills
 * the empty-state texts for the current mode and styles it for a rank. One of two Apply overloads
 * then fills it. The ranker overload looks up the player card and switches the row to its filled
 * layout only when a card is found. The IRecord overload fills the widgets but leaves the layout
 * switch and the stored player alone. SetRecord picks how the value is shown from the inspector
 * flag and recType, and the stored player and modeType feed the detail and mode-move click
 * handlers.
 */
using UnityEngine;
using System;
using System.Text;
using Unit;

/// <summary>
/// プレイヤーRecord情報
/// </summary>
public class IntegrationRecordMainPlayerItemUI : UIBase
{
	//========================================================================
	//
	//
	//	Serializefield :
	//
	//
	//========================================================================
	// （全体活性非活性)
	[SerializeField]	private GameObject	rootActiveGroup	= null;
	/// <summary>
	/// SetActive sets these two roots to opposite states, so the filled layout and the empty layout
	/// are switched together.
	/// </summary>
	[SerializeField]	private GameObject	rootEmptyGroup	= null;
	/// <summary>
	/// サブランク情報
	/// </summary>
	[Serializable]
	public class SubRankDescUI
	{
		/// <summary>
		/// SetRank and SetBG skip their widget when it is null; the other setters pass their
		/// widgets straight to UIUtil without a check.
		/// </summary>
		[SerializeField]	private UISprite	sprite_BG		= null;		// 背景
		[SerializeField]	private UISprite	sprite_RankBG	= null;		// 順位背景
		[SerializeField]	private UISprite	sprite_RankDeco	= null;		// 順位背景装飾
		[SerializeField]	private UISprite	sprite_PointBG	= null;		// 見出し名背景
		[SerializeField]	private UILabel		label_RankNo	= null;		// 順位数
		[SerializeField]	private UILabel		label_PlayerName= null;		// プレイヤー名

		// トップランク
		private int							topRank			{ get { return 3; } }

		// 値をセットする
		public void	Apply( int rankNo )
		{
			// Every setter takes the same rankNo, so the steps do not depend on each other. For
			// rank 1 this gives the string 940008 in colour 8, background colour 30 with the
			// decoration shown, and a name in colour 8.
			SetRank( rankNo );

			SetBG( rankNo );

			SetRankBG( rankNo );

			SetPointBG( rankNo );

			SetPlayerNameColor( rankNo );
		}


		// 順位数値
		private void	SetRank( int rankNo )
		{
			if ( null != label_RankNo )
			{
				string		strRankNo	= string.Empty;

				if ( rankNo == 1 )
				{
					strRankNo = Manage.Utility.GetString( 940008);	// 1位マーク
				}
				else
				{
					// Every rank other than 1, including 0 or a negative value, is shown as plain
					// digits.
					strRankNo = rankNo.ToString();
				}

				UIUtil.SetLabel( label_RankNo, strRankNo, null );

				// The colour comes from GetColorRankNo: ranks 2 and 3 use table colour 7, and
				// every other rank uses 8, including rank 1 and anything past 3.
				UIUtil.SetColor( label_RankNo, GetColorRankNo( rankNo ) );
			}
		}

		// 背景
		private void	SetBG( int rankNo )
		{
			if ( null != sprite_BG )
			{
				// The rank colour is applied first and the alpha second. GetAlpha_BG returns 0.70
				// from both branches, so every rank gets the same alpha.
				UIUtil.SetColor( sprite_BG, GetRankBGColor( rankNo ) );
				UIUtil.SetColor( sprite_BG, GetAlpha_BG( rankNo ) );
			}
		}


		// 順位背景
		private void	SetRankBG( int rankNo )
		{
			// The rank background, the main background and the point background all take their
			// colour from GetRankBGColor. The decoration is shown only when IsTopRank holds.
			UIUtil.SetColor( sprite_RankBG, GetRankBGColor( rankNo ) );
			UIUtil.SetActive( sprite_RankDeco, IsTopRank( rankNo ) );
		}


		// 見出し名背景
		private void	SetPointBG( int rankNo )
		{
			UIUtil.SetColor( sprite_PointBG, GetRankBGColor( rankNo ) );
		}


		// プレイヤー名前色
		private void	SetPlayerNameColor( int rankNo )
		{
			switch ( rankNo )
			{
			case 1:
			case 2:
			case 3:
				// The top three names use table colour 8 and the rest use 7, the reverse of the
				// rank-number colour for ranks 2 and 3.
				UIUtil.SetColor( label_PlayerName, ContentsColorTBL.GetColor( 8 ) );
				break;

			default :
				UIUtil.SetColor( label_PlayerName, ContentsColorTBL.GetColor( 7 ) );
				break;
			}
		}

		// TOP３以内
		private bool	IsTopRank( int rankNo )
		{
			// There is no lower bound, so a rankNo of 0 or below also counts as top and shows the
			// decoration.
			return ( rankNo <= topRank );
		}


		// 順位数色
		private Color	GetColorRankNo( int rankNo )
		{
			switch( rankNo )
			{
			case 2:
			case 3:
				return ContentsColorTBL.GetColor( 7 );

			// The default branch also covers rank 1, so rank 1 shares colour 8 with ranks beyond
			// 3.
			default :		return ContentsColorTBL.GetColor( 8 );
			}
		}


		// 背景色
		private Color	GetRankBGColor( int rankNo )
		{
			switch ( rankNo )
			{
			// Ranks 1, 2 and 3 each map to their own table entry (30, 31, 32), and every other
			// rank falls to 10.
			case 1:			return ContentsColorTBL.GetColor( 30 );
			case 2:			return ContentsColorTBL.GetColor( 31 );
			case 3:			return ContentsColorTBL.GetColor( 32 );

			default :		return ContentsColorTBL.GetColor( 10 );
			}
		}

		// アルファ（背景)
		private float	GetAlpha_BG( int rankNo )
		{
			switch( rankNo )
			{
			case 1:
			case 2:
			case 3:
				// The top-three branch and the default branch return the same 0.70.
				return 0.70f;

			default :
				return 0.70f;
			}
		}
	}
	/// <summary>
	/// SetSubRank checks this for null, so a row without sub-rank widgets is allowed.
	/// </summary>
	[SerializeField]	private SubRankDescUI	uiSubRank		= null;

	// プレイヤー
	[SerializeField]	private PlayerBaseUI				unit_Player		= null;	

	// レコード
	[SerializeField]	private PlayerRecordUI				unit_Record		= null;
	/// <summary>
	/// SetRecordName writes this label from recType each time a row is applied.
	/// </summary>
	[SerializeField]	private UILabel						label_RecordName= null;
	/// <summary>
	/// Only the simple-count and title paths in SetRecord write this label; the other path renders
	/// through unit_Record instead.
	/// </summary>
	[SerializeField]	private UILabel						label_RecordValue=null;

	// 空情報
	[SerializeField]	private UILabel						label_EmptyName	= null;		// ナマエ
	[SerializeField]	private UILabel						label_EmptyValue= null;		// カウント

	// 詳細表示ボタン
	[SerializeField]	private UIButton					button_Detail	= null;

	// 簡易タイトル表記
	[SerializeField]
	private bool						isRecordTitle = false;

	//========================================================================
	//
	//
	//	props :
	//
	//
	//========================================================================
	public IntegrationRecordSubScene.Type		modeType	{ get; private set; }
	/// <summary>
	/// Both Apply overloads store this, and SetRecord, IsTitleDesc, IsSimpleCount, SetRecordName
	/// and SetRecordValue all read it, so it must be set before those calls.
	/// </summary>
	public UnitEnum.PlayerRecord				recType		{ get; private set; }
	/// <summary>
	/// Only the ranker Apply sets this. The IRecord Apply leaves it as it was, so OnClickDetail
	/// acts on whatever the last ranker Apply found.
	/// </summary>
	public PlayerBase							player		{ get; private set; }

	//========================================================================
	//
	//
	//	UI Function :
	//
	//
	//========================================================================
	#region <<UIEVENT関数>>

	// 初期化
	public override void	Init()
	{
		// Adds nothing beyond the base initialisation.
		base.Init();
	}

	/// <summary>
	/// Replaces the base behaviour with a swap between the two roots; base.SetActive is not called.
	/// </summary>
	public override void	SetActive( bool value )
	{
		UIUtil.SetActive( rootActiveGroup, value );
		UIUtil.SetActive( rootEmptyGroup, !value );
	}


	// モード切替
	public void	Reset( IntegrationRecordSubScene.Type modeType, int rankNo )
	{
		// Stored first because SetStaticUI reads modeType through GetModeMoveString.
		this.modeType	= modeType;

		// Puts the row into its empty layout; only a successful ranker Apply switches it back.
		SetActive( false );

		SetStaticUI();

		SetSubRank( rankNo );

		// Colours the empty-state labels for the rank given here.
		SetEmptyLabel( rankNo );
	}


	// レコードタイプをセット
	public void		SetRecordType( UnitEnum.PlayerRecord type )
	{
		// Writes slot 0 only. Unlike SetRecord, it does not check that unit_Record has any
		// records.
		unit_Record.SetType( 0, type );
	}


	// 反映
	public void	Apply( UnitEnum.PlayerRecord type, Season.TopRankerInfo ranker )
	{
		recType= type;
		// Cleared before the lookup. If ranker is null or no card is found, the detail click does
		// nothing and the layouts keep the state they had.
		player	= null;

		if ( null != ranker )
		{
			// プレイヤーを検索
			player = Manage.Utility.FindPlayerCard( ranker.uniqueID );
			if ( player != null )
			{
				// The row switches to its filled layout only when the card lookup succeeds.
				SetActive( true );

				// The ranker's own ranking replaces the rank passed to Reset for the styling.
				SetSubRank( ranker.ranking );

				SetPlayer( player );

				// SetRecord reads the recType stored a few lines above.
				SetRecord( ranker.record );

				SetRecordName( ranker.ranking );
			}
		}
	}

	// 反映
	public void	Apply( IRecord record, int rankNo, UnitEnum.PlayerRecord type)
	{
		// Set before SetRecordType and SetRecord because SetRecord reads recType; this overload
		// never calls SetActive or sets the player property.
		recType = type;

		SetRecordType( type );
		
		SetSubRank( rankNo );

		// When unit_Player is assigned, SetPlayer reads record.uID without a null check, so record
		// must not be null on this path.
		SetPlayer( record );

		SetRecord( record );

		SetRecordName( rankNo );
	}

	// 詳細クリック
	public void	OnClickDetail()
	{

		// The handler is raised only when a subscriber exists and a ranker Apply found a player.
		if ( null != onClickDetail && player != null)
		{
			onClickDetail( player.uniqueID );
		}
	}


	// モード移動
	public void	OnClickModeMove()
	{
		// The sound plays before the switch, so a mode type not listed below still plays it but
		// loads no scene.
		AppSound.PlayUISound( UIEffectSound.Ok );

		switch ( modeType )
		{
		case	IntegrationRecordSubScene.Type.Season:			AppScene.Load( SceneType.SeasonScene );  break;
		case	IntegrationRecordSubScene.Type.HomerunRace:		AppScene.Load( SceneType.HomerunScene );  break;
		// Both versus modes load the same scene and are told apart by the argument, 1 or 2.
		case	IntegrationRecordSubScene.Type.VersusAction:	AppScene.Load( SceneType.VersusScene, 1 );  break;
		case	IntegrationRecordSubScene.Type.VersusSimul:		AppScene.Load( SceneType.VersusScene, 2 );  break;
		}
	}

	#endregion


	//========================================================================
	//
	//	Delegate
	//
	//========================================================================
	public System.Action<int> onClickDetail = null;






	// サブランク情報をセット
	void	SetSubRank( int rankNo )
	{
		// A missing sub-rank block is skipped without error.
		if ( null != uiSubRank )
		{
			uiSubRank.Apply( rankNo );
		}
	}


	// プレイヤーをセット
	void	SetPlayer( IRecord record )
	{
		if ( null != unit_Player )
		{
			// This local shadows the player property, so a card found here is shown but not stored
			// for OnClickDetail.
			PlayerBase		player	= Manage.Utility.FindPlayerCard( record.uID );
			if ( player != null )
			{
				unit_Player.Apply( player );
			}
		}
	}

	// プレイヤーをセット
	void	SetPlayer( PlayerBase player )
	{
		// Does nothing when either the widget or the card is missing.
		if ( null != unit_Player && player != null)
		{
			unit_Player.Apply( player );
		}
	}
	



	// レコードをセット
	void	SetRecord( IRecord record )
	{
		// The whole method is skipped when unit_Record has no record slots; unit_Record itself is
		// not null-checked.
		if ( null != unit_Record.records && 0 < unit_Record.records.Length )
		{
			// Keeps slot 0 in step with the current recType before any value is written.
			unit_Record.SetType( 0, recType );

			// There are three outcomes here. A title type with isRecordTitle on writes prefixed
			// text into label_RecordValue. A simple count otherwise writes the bare count.
			// Everything else is rendered by unit_Record.Apply.
			if ( IsTitleDesc() )
			{
				if ( IsSimpleCount() )
				{
					SetRecordValue(GetSimpleCount(record));
				}
				else
				{
					// Every title type except B_Runs is also a simple-count type, so B_Runs is the
					// only type that reaches this branch. It shows GetRecord(Runs) as text.
					SetRecordValue( GetRecordString( recType, record ) );
				}
			}
			else
			{
				if ( IsSimpleCount() )
				{
					// Every simple-count type is also a title type, so this branch is reached only
					// when isRecordTitle is false.
					UIUtil.SetLabel(label_RecordValue, GetSimpleCount(record), null);
				}
				else
				{
					// Rate stats such as B_AVG end up here, as does every other type outside the
					// simple-count list.
					unit_Record.Apply( record );
				}
			}
		}
	}

	// レコード名称をセット
	private void SetRecordName(int rankNo)
	{
		// The name comes from recType, so recType must be set before this call.
		UIUtil.SetLabel(label_RecordName, Manage.Utility.GetRecordName(recType), null);
		// Ranks at or below 1 use table colour 12 and all other ranks use 7. SetEmptyLabel uses
		// the same rule.
		UIUtil.SetColor( label_RecordName, ContentsColorTBL.GetColor( ( rankNo <= 1 ) ? 12 : 7 ) );
	}

	
	///<summary>
	///空データのときに表示するラベルの色をランクに応じて設定。
	///</summary>
	private void	SetEmptyLabel( int rankNo )
	{
		UIUtil.SetColor( label_EmptyName, ContentsColorTBL.GetColor( ( rankNo <= 1 ) ? 12 : 7 ) );
		// The value label uses colour 7 whatever the rank.
		UIUtil.SetColor( label_EmptyValue,	ContentsColorTBL.GetColor(7) );
	}

	// レコード値を単純にセットする
	private	void	SetRecordValue( string descCount )
	{
		StringBuilder		sb = new StringBuilder();
		sb.Length = 0;
		// Format string 940055 is filled with the record name, and the count is appended directly
		// after it with no separator added here.
		sb.Append( Manage.Utility.GetStringFormat( 940055, Manage.Utility.GetRecordName(recType) ) );
		sb.Append( descCount );
		UIUtil.SetLabel( label_RecordValue, sb.ToString(), null );
	}


	// レジェンドタイトル表記系
	private	bool	IsTitleDesc()
	{
		// Returns false for every type when the inspector flag is off.
		if ( isRecordTitle )
		{
			switch ( recType )
			{
			// B
			case UnitEnum.PlayerRecord.B_Homerun:
			case UnitEnum.PlayerRecord.B_RBI:
			case UnitEnum.PlayerRecord.B_Runs:
			case UnitEnum.PlayerRecord.B_StealSuccess:
			case UnitEnum.PlayerRecord.B_HIT:

				// P
			case UnitEnum.PlayerRecord.P_Win:
			case UnitEnum.PlayerRecord.P_Save:
			case UnitEnum.PlayerRecord.P_PStrikeOut:
			case UnitEnum.PlayerRecord.P_Hold:
				return true;
			}
		}

		return false;
	}


	// カウントが単体でセットされる
	private bool	IsSimpleCount()
	{
		// B_Runs and all the rate stats are left out here, so they go through GetRecordString or
		// unit_Record.Apply instead.
		switch ( recType )
		{
		// AVGとかはストリングをセットする

		// B
		case UnitEnum.PlayerRecord.B_Homerun:
		case UnitEnum.PlayerRecord.B_RBI:
		case UnitEnum.PlayerRecord.B_StealSuccess:
		case UnitEnum.PlayerRecord.B_HIT:

		// P
		case UnitEnum.PlayerRecord.P_Win:
		case UnitEnum.PlayerRecord.P_Save:
		case UnitEnum.PlayerRecord.P_PStrikeOut:
		case UnitEnum.PlayerRecord.P_Hold:
			return true;
		}

		return false;
	}

	// 値をシンプルにして文字に変換する
	private	string GetSimpleCount( IRecord record )
	{
		// GetValue returns a float, and the cast truncates toward zero; for example 3.9 becomes 3.
		int		count	= ( int )GetValue( recType, record );

		// The integer count is turned into display text by GetRecordUnitValue.
		return Manage.Utility.GetRecordUnitValue( count );
	}


	/// <summary>
	/// PlayerRecordの表示タイプとレコードの参照タイプから、対象レコードの値を取得する。
	/// </summary>
	private	float	GetValue( UnitEnum.PlayerRecord type, IRecord record )
	{
		// The record is classified by its recordType field before the cast. A null record, or an
		// object whose class does not match its recordType, leaves all three locals null and every
		// case returns 0.
		BatterRecord	b	= (record != null && record.recordType == RecordType.Batter) ? (record as BatterRecord) : null;
		PitcherRecord	p	= (record != null && record.recordType == RecordType.Pitcher) ? (record as PitcherRecord) : null;
		TotalRecord 	t	= (record != null && record.recordType == RecordType.Total) ? (record as TotalRecord) : null;
		// Batter stats are read from a BatterRecord, or else a TotalRecord. Pitcher stats are read
		// from a PitcherRecord, or else a TotalRecord. A pitcher record asked for a batter stat
		// gives 0.
		switch ( type )
		{
		// B
		case UnitEnum.PlayerRecord.B_Game:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Game )				: (t != null) ? t.GetRecord( BatterRecord.Type.Game )			: 0;
		case UnitEnum.PlayerRecord.B_Bat:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Bat )				: (t != null) ? t.GetRecord( BatterRecord.Type.Bat )			: 0;
		case UnitEnum.PlayerRecord.B_SacrificeHit:		return	(b != null) ? b.GetRecord( BatterRecord.Type.SacrificeHit )		: (t != null) ? t.GetRecord( BatterRecord.Type.SacrificeHit )	: 0;
		case UnitEnum.PlayerRecord.B_Hit1:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Hit1 )				: (t != null) ? t.GetRecord( BatterRecord.Type.Hit1 )			: 0;
		case UnitEnum.PlayerRecord.B_Hit2:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Hit2 )				: (t != null) ? t.GetRecord( BatterRecord.Type.Hit2 )			: 0;
		case UnitEnum.PlayerRecord.B_Hit3:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Hit3 )				: (t != null) ? t.GetRecord( BatterRecord.Type.Hit3 )			: 0;
		case UnitEnum.PlayerRecord.B_Homerun:			return	(b != null) ? b.GetRecord( BatterRecord.Type.Homerun )			: (t != null) ? t.GetRecord( BatterRecord.Type.Homerun )		: 0;
		case UnitEnum.PlayerRecord.B_RBI:				return	(b != null) ? b.GetRecord( BatterRecord.Type.RBI )				: (t != null) ? t.GetRecord( BatterRecord.Type.RBI )			: 0;
		case UnitEnum.PlayerRecord.B_Runs:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Runs )				: (t != null) ? t.GetRecord( BatterRecord.Type.Runs )			: 0;
		case UnitEnum.PlayerRecord.B_StrikeOut:			return	(b != null) ? b.GetRecord( BatterRecord.Type.StrikeOut )		: (t != null) ? t.GetRecord( BatterRecord.Type.StrikeOut )		: 0;
		case UnitEnum.PlayerRecord.B_Balls:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Balls )			: (t != null) ? t.GetRecord( BatterRecord.Type.Balls )			: 0;
		case UnitEnum.PlayerRecord.B_BallD:				return	(b != null) ? b.GetRecord( BatterRecord.Type.BallD )			: (t != null) ? t.GetRecord( BatterRecord.Type.BallD )			: 0;
		case UnitEnum.PlayerRecord.B_StealTry:			return	(b != null) ? b.GetRecord( BatterRecord.Type.StealTry )			: (t != null) ? t.GetRecord( BatterRecord.Type.StealTry )		: 0;
		case UnitEnum.PlayerRecord.B_StealSuccess:		return	(b != null) ? b.GetRecord( BatterRecord.Type.StealSuccess )		: (t != null) ? t.GetRecord( BatterRecord.Type.StealSuccess )	: 0;
		case UnitEnum.PlayerRecord.B_AB:				return	(b != null) ? b.AB			: (t != null) ? t.AB		: 0;
		case UnitEnum.PlayerRecord.B_HIT:				return	(b != null) ? b.HIT			: (t != null) ? t.HIT		: 0;
		case UnitEnum.PlayerRecord.B_AVG:				return	(b != null) ? b.AVG			: (t != null) ? t.AVG		: 0;
		case UnitEnum.PlayerRecord.B_OBP:				return	(b != null) ? b.OBP			: (t != null) ? t.OBP		: 0;
		case UnitEnum.PlayerRecord.B_SLG:				return	(b != null) ? b.SLG			: (t != null) ? t.SLG		: 0;
		case UnitEnum.PlayerRecord.B_OPS:				return	(b != null) ? b.OPS			: (t != null) ? t.OPS		: 0;

		// P
		case UnitEnum.PlayerRecord.P_Game:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Game )			: (t != null) ? t.GetRecord( PitcherRecord.Type.Game )			: 0;
		case UnitEnum.PlayerRecord.P_Outs:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Outs )			: (t != null) ? t.GetRecord( PitcherRecord.Type.Outs )			: 0;
		case UnitEnum.PlayerRecord.P_Win:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Win )				: (t != null) ? t.GetRecord( PitcherRecord.Type.Win )			: 0;
		case UnitEnum.PlayerRecord.P_Lose:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Lose )			: (t != null) ? t.GetRecord( PitcherRecord.Type.Lose )			: 0;
		case UnitEnum.PlayerRecord.P_Hold:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Hold )			: (t != null) ? t.GetRecord( PitcherRecord.Type.Hold )			: 0;
		case UnitEnum.PlayerRecord.P_Save:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Save )			: (t != null) ? t.GetRecord( PitcherRecord.Type.Save )			: 0;
		case UnitEnum.PlayerRecord.P_OpponentBat:		return	(p != null) ? p.GetRecord( PitcherRecord.Type.OpponentBat )		: (t != null) ? t.GetRecord( PitcherRecord.Type.OpponentBat )	: 0;
		case UnitEnum.PlayerRecord.P_SacrificeHit:		return	(p != null) ? p.GetRecord( PitcherRecord.Type.SacrificeHit )	: (t != null) ? t.GetRecord( PitcherRecord.Type.SacrificeHit )	: 0;
		case UnitEnum.PlayerRecord.P_PHit:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.PHit )			: (t != null) ? t.GetRecord( PitcherRecord.Type.PHit )			: 0;
		case UnitEnum.PlayerRecord.P_PHomerun:			return	(p != null) ? p.GetRecord( PitcherRecord.Type.PHomerun )		: (t != null) ? t.GetRecord( PitcherRecord.Type.PHomerun )		: 0;
		case UnitEnum.PlayerRecord.P_PRuns:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.PRuns )			: (t != null) ? t.GetRecord( PitcherRecord.Type.PRuns )			: 0;
		case UnitEnum.PlayerRecord.P_PStrikeOut:		return	(p != null) ? p.GetRecord( PitcherRecord.Type.PStrikeOut )		: (t != null) ? t.GetRecord( PitcherRecord.Type.PStrikeOut )	: 0;
		case UnitEnum.PlayerRecord.P_Balls:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Balls )			: (t != null) ? t.GetRecord( PitcherRecord.Type.Balls )			: 0;
		case UnitEnum.PlayerRecord.P_BallD:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.BallD )			: (t != null) ? t.GetRecord( PitcherRecord.Type.BallD )			: 0;
		case UnitEnum.PlayerRecord.P_QS:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.QS )				: (t != null) ? t.GetRecord( PitcherRecord.Type.QS )			: 0;
		case UnitEnum.PlayerRecord.P_CG:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.CG )				: (t != null) ? t.GetRecord( PitcherRecord.Type.CG )			: 0;
		case UnitEnum.PlayerRecord.P_SHO:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.SHO )				: (t != null) ? t.GetRecord( PitcherRecord.Type.SHO )			: 0;
		case UnitEnum.PlayerRecord.P_Inning:			return	(p != null) ? p.Inning			: (t != null) ? t.Inning	: 0;
		// On a TotalRecord the pitcher BSD value is read from the member named P_BSD.
		case UnitEnum.PlayerRecord.P_BSD:				return	(p != null) ? p.BSD				: (t != null) ? t.P_BSD		: 0;
		case UnitEnum.PlayerRecord.P_ERA:				return	(p != null) ? p.ERA				: (t != null) ? t.ERA		: 0;
		case UnitEnum.PlayerRecord.P_OBA:				return	(p != null) ? p.OBA				: (t != null) ? t.OBA		: 0;
		case UnitEnum.PlayerRecord.P_WHIP:				return	(p != null) ? p.WHIP			: (t != null) ? t.WHIP		: 0;
		}
		// Any type not listed gives 0.
		return 0;
	}
	

	/// <summary>
	/// PlayerRecordの表示タイプとレコードの参照タイプから、対象レコードの値を文字列(全文返還版)で取得する。
	/// </summary>
	private	string	GetRecordString( UnitEnum.PlayerRecord type, IRecord record )
	{
		// The record is classified the same way as in GetValue, so the same mismatch and null
		// cases lead to the fallback strings.
		BatterRecord	b	= (record != null && record.recordType == RecordType.Batter)	? (record as BatterRecord)	: null;
		PitcherRecord	p	= (record != null && record.recordType == RecordType.Pitcher)	? (record as PitcherRecord)	: null;
		TotalRecord 	t	= (record != null && record.recordType == RecordType.Total)		? (record as TotalRecord)	: null;

		switch( type )
		{
		// B
		case UnitEnum.PlayerRecord.B_Game:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Game )				.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.Game )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_Bat:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Bat )				.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.Bat )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_SacrificeHit:		return	(b != null) ? b.GetRecord( BatterRecord.Type.SacrificeHit )		.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.SacrificeHit )	.ToString() : "0";
		case UnitEnum.PlayerRecord.B_Hit1:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Hit1 )				.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.Hit1 )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_Hit2:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Hit2 )				.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.Hit2 )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_Hit3:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Hit3 )				.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.Hit3 )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_Homerun:			return	(b != null) ? b.GetRecord( BatterRecord.Type.Homerun )			.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.Homerun )		.ToString() : "0";
		case UnitEnum.PlayerRecord.B_RBI:				return	(b != null) ? b.GetRecord( BatterRecord.Type.RBI )				.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.RBI )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_Runs:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Runs )				.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.Runs )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_StrikeOut:			return	(b != null) ? b.GetRecord( BatterRecord.Type.StrikeOut )		.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.StrikeOut )		.ToString() : "0";
		case UnitEnum.PlayerRecord.B_Balls:				return	(b != null) ? b.GetRecord( BatterRecord.Type.Balls )			.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.Balls )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_BallD:				return	(b != null) ? b.GetRecord( BatterRecord.Type.BallD )			.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.BallD )			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_StealTry:			return	(b != null) ? b.GetRecord( BatterRecord.Type.StealTry )			.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.StealTry )		.ToString() : "0";
		case UnitEnum.PlayerRecord.B_StealSuccess:		return	(b != null) ? b.GetRecord( BatterRecord.Type.StealSuccess )		.ToString() : (t != null) ? t.GetRecord( BatterRecord.Type.StealSuccess )	.ToString() : "0";
		case UnitEnum.PlayerRecord.B_AB:				return	(b != null) ? b.AB				.ToString() : (t != null) ? t.AB			.ToString() : "0";
		case UnitEnum.PlayerRecord.B_HIT:				return	(b != null) ? b.HIT				.ToString() : (t != null) ? t.HIT			.ToString() : "0";
		// Rate stats use the .NET "0.000" format, so 0.3127 becomes "0.313". The fallback "0.000"
		// keeps the same shape when no record matches.
		case UnitEnum.PlayerRecord.B_AVG:				return	(b != null) ? b.AVG				.ToString("0.000") : (t != null) ? t.AVG	.ToString("0.000") : "0.000";
		case UnitEnum.PlayerRecord.B_OBP:				return	(b != null) ? b.OBP				.ToString("0.000") : (t != null) ? t.OBP	.ToString("0.000") : "0.000";
		case UnitEnum.PlayerRecord.B_SLG:				return	(b != null) ? b.SLG				.ToString("0.000") : (t != null) ? t.SLG	.ToString("0.000") : "0.000";
		case UnitEnum.PlayerRecord.B_OPS:				return	(b != null) ? b.OPS				.ToString("0.000") : (t != null) ? t.OPS	.ToString("0.000") : "0.000";

		// P
		case UnitEnum.PlayerRecord.P_Game:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Game )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.Game )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_Outs:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Outs )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.Outs )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_Win:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Win )				.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.Win )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_Lose:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Lose )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.Lose )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_Hold:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Hold )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.Hold )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_Save:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Save )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.Save )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_OpponentBat:		return	(p != null) ? p.GetRecord( PitcherRecord.Type.OpponentBat )		.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.OpponentBat )	.ToString() : "0";
		case UnitEnum.PlayerRecord.P_SacrificeHit:		return	(p != null) ? p.GetRecord( PitcherRecord.Type.SacrificeHit )	.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.SacrificeHit )	.ToString() : "0";
		case UnitEnum.PlayerRecord.P_PHit:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.PHit )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.PHit )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_PHomerun:			return	(p != null) ? p.GetRecord( PitcherRecord.Type.PHomerun )		.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.PHomerun )		.ToString() : "0";
		case UnitEnum.PlayerRecord.P_PRuns:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.PRuns )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.PRuns )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_PStrikeOut:		return	(p != null) ? p.GetRecord( PitcherRecord.Type.PStrikeOut )		.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.PStrikeOut )	.ToString() : "0";
		case UnitEnum.PlayerRecord.P_Balls:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.Balls )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.Balls )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_BallD:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.BallD )			.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.BallD )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_QS:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.QS )				.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.QS )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_CG:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.CG )				.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.CG )			.ToString() : "0";
		case UnitEnum.PlayerRecord.P_SHO:				return	(p != null) ? p.GetRecord( PitcherRecord.Type.SHO )				.ToString() : (t != null) ? t.GetRecord( PitcherRecord.Type.SHO )			.ToString() : "0";
		// Innings come from InningString rather than a number.
		case UnitEnum.PlayerRecord.P_Inning:			return	(p != null) ? p.InningString	: (t != null) ? t.InningString	: "0";
		case UnitEnum.PlayerRecord.P_BSD:				return	(p != null) ? p.BSD				.ToString() : (t != null) ? t.P_BSD		.ToString() : "0";
		// ERA and WHIP use two decimals and OBA uses three; for example, an ERA of 2.456 becomes
		// "2.46".
		case UnitEnum.PlayerRecord.P_ERA:				return	(p != null) ? p.ERA				.ToString("0.00") : (t != null) ? t.ERA	.ToString("0.00") : "0.00";
		case UnitEnum.PlayerRecord.P_OBA:				return	(p != null) ? p.OBA				.ToString("0.000") : (t != null) ? t.OBA.ToString("0.000") : "0.000";
		case UnitEnum.PlayerRecord.P_WHIP:				return	(p != null) ? p.WHIP			.ToString("0.00") : (t != null) ? t.WHIP.ToString("0.00") : "0.00";
		}
		// An unlisted type gives an empty string here, while GetValue gives 0.
		return string.Empty;
	}

	// 固定ステータスUI
	void	SetStaticUI()
	{
		// Looks up child labels by name under the empty root and sets the empty-record text, id
		// 940056.
		UIUtil.SetLabel( rootEmptyGroup, "LabelGx_RecordEmpty", 940056, null );

		// The mode-move label depends on modeType, which Reset must have stored first.
		UIUtil.SetLabel( rootEmptyGroup, "LabelGx_SeasonMove", GetModeMoveString(), null );
	}


	// モード移動文字列
	string	GetModeMoveString()
	{
		// Each of the four mode types maps to its own string id.
		switch ( modeType )
		{
		case	IntegrationRecordSubScene.Type.Season:
			return	Manage.Utility.GetString( 940057 );

		case	IntegrationRecordSubScene.Type.VersusAction:
			return	Manage.Utility.GetString( 940058 );

		case	IntegrationRecordSubScene.Type.VersusSimul:
			return	Manage.Utility.GetString( 940059 );

		case	IntegrationRecordSubScene.Type.HomerunRace:
			return	Manage.Utility.GetString( 940060 );

		}

		// Any other mode type leaves the mode-move label empty.
		return	string.Empty;
	}
}
