/*
 * Popup that reports a rise in team overall and offers an item. Open activates the box through
 * MainUI and passes the data to Apply. Apply looks up the item, writes the overall value into the
 * small box frame title, shows the item icon and name, and fills one of two label sets: one for
 * resale, the other for a first sale. Closing plays the cancel sound and deactivates the box. The
 * shop button deactivates it with the OK sound and opens the shop popup.
 */
using UnityEngine;
using Manage;

/// <summary>
/// Class Overall Shop Box UI
/// </summary>
public class OverallShopBoxUI : UIBase
{
	private OverallShopData mData;

	#region SERIALIZE
	[SerializeField]
	private GameObject		goNew;
	[SerializeField]
	private GameObject		goRe;
	[SerializeField]
	private UILabel			label_ItemName;
	[SerializeField]
	private UILabel			label_Celebration1;
	[SerializeField]
	private UILabel			Label_TeamName1;
	[SerializeField]
	private UILabel			Label_OvrDesc1;
	[SerializeField]
	private UILabel			Label_Package1;
	[SerializeField]
	private UILabel			Label_TeamOverall1;
	[SerializeField]
	private UILabel			Label_TeamName2;
	[SerializeField]
	private UILabel			Label_OvrDesc2;
	[SerializeField]
	private UILabel			Label_Package2;
	[SerializeField]
	private UILabel			Label_TeamOverall2;
	[SerializeField]
	private UISprite		sprite_BackBanner;
	[SerializeField]
	private Unit.ItemUnitUI itemUI;
	#endregion SERIALIZE

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init()
	{
		base.Init();

		// mData is cleared on Init and Clear, and Apply sets it again each time the box opens.
		this.mData = null;
	}
	/// <summary>
	/// 開放
	/// </summary>
	public override void Clear()
	{
		this.mData = null;
		base.Clear();
	}

	/// <summary>
	/// 閉じれるかを返す
	/// </summary>
	public override bool Shuts()
	{
		// Deactivates the box first, then returns true so the close proceeds.
		this.Destroy();
		return (true);
	}

	public void Apply ( OverallShopData data )
	{
		this.mData = data;

		// アイテムデータ取得
		ItemTBLData itemData = ItemTBL.GetData ( this.mData.itemID );
		// An unknown item ID logs an error and closes the box before any label or icon is set.
		if ( null == itemData )
		{
			Debug.LogErrorFormat( "Find Error Item UID : {0}", this.mData.itemID );
			this.Destroy ();
			return;
		}

		{
			// スモールボックスフレームのタイトル書き換え
			SmallBoxBaseFrameUI uiSmallBoxBase = this.GetComponent<SmallBoxBaseFrameUI>();

			// The title is rewritten only when a SmallBoxBaseFrameUI sits on the same object.
			if( null != uiSmallBoxBase )
			{
				uiSmallBoxBase.SetTitleString( Utility.GetStringFormat ( 936511, data.overall ) );
			}
		}

		if ( null != itemUI )
		{
			itemUI.SetToolTip(null, false);
			itemUI.SetItemIconPrefab(
				new UIResc ( this, AppResc.uiItemIcon128 ),
				false
			);
			itemUI.Apply ( new ItemUnit ( data.itemID, data.itemCount ), true );
		}

		// バナーの色
		AppAtlas.Utility.SetOverallBanner( sprite_BackBanner, "GROWTH_POPUP_001", true );

		// This formatted team name is used only by the first-sale branch. The resale branch
		// formats its own name with a different string ID.
		string stringTeamName = Utility.GetStringFormat ( 936512, Singleton<UserBase>.Inst.TeamName );

		{
			// アイテム名
			UIUtil.SetLabel(
				label_ItemName, 
				Utility.GetItemName ( itemData.uID, data.itemCount, true ) );
		}

		// goRe and goNew are exclusive: resale shows goRe, otherwise goNew shows.
		UIUtil.SetActive( goRe, data.bReSale );
		UIUtil.SetActive( goNew, !data.bReSale );

		if ( data.bReSale )
		{
			// 道も半ばでした チーム名   の 総合力が XX 上がったぞ
			// チーム名(パッケージ)
			UIUtil.SetLabel(
				Label_TeamName2,
				Utility.GetStringFormat ( 936521, Singleton<UserBase>.Inst.TeamName ) );

			// チーム名   の 総合力が XX 上がったぞ
			UIUtil.SetLabel(
				Label_OvrDesc2,
				Utility.GetStringFormat ( 936514, data.overall ) );

			// 修行を続けよう
			UIUtil.SetLabel(
				Label_Package2,
				936516 );	

			// 総合力
			UIUtil.SetLabel(
				Label_TeamOverall2,
				936515 );
		}
		else
		{

			// 祝・!!
			UIUtil.SetLabel(
				label_Celebration1,
				936517 );

			// チーム名
			UIUtil.SetLabel(
				Label_TeamName1,
				stringTeamName );

			// チーム名   の 総合力が XX 上がったぞ
			UIUtil.SetLabel(
				Label_OvrDesc1,
				Utility.GetStringFormat ( 936514, data.overall ) );

			// 修行を続けよう
			UIUtil.SetLabel(
				Label_Package1,
				936516 );	

			// 総合力
			UIUtil.SetLabel(
				Label_TeamOverall1,
				936513 );
		}
	}

	/// <summary>
	/// 閉じる処理
	/// </summary>
	void Destroy ()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );
		this.SetActive ( false );
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void OnClick_Close ()
	{
		this.Destroy ();
	}

	/// <summary>
	/// 購入ボタン
	/// </summary>
	public void OnClick_Shop ()
	{
		// Deactivates directly instead of through Destroy, so only the OK sound plays, not the
		// cancel sound.
		this.SetActive ( false );
		AppSound.PlayUISound( UIEffectSound.Ok );
		ShopPopUp.Open ( 0, 0 );
	}

	/// <summary>
	/// 開く
	/// </summary>
	static public void Open ( OverallShopData data )
	{
		OverallShopBoxUI ui = MainUI.ActiveUI < OverallShopBoxUI > (
			UI.OverallShopBoxUI,
			new UIResc ( "BoxUI/OverallShopBoxUI" ),
			true,
			false
		);

		// Apply is skipped when MainUI returns no instance.
		if ( null != ui )
		{
			ui.Apply ( data );
		}
	}
}
