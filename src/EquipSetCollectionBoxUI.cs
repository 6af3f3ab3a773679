/*
 * Shows a pop-up box that lists every equipment set from EquipSetTBL as a scrollable grid of rows.
 * Open activates the box through MainUI and fills it with Apply; Close and OnClose hide it. Rows
 * come from a GameObjectPool built in Init, and ClearPool returns them before each fill, so
 * repeated Apply calls reuse rows instead of stacking them. Each filled row is kept in
 * lstSetCollectionItems, which is emptied at the same time as the pool.
 */
using UnityEngine;
using System.Collections.Generic;


using Manage;



public class EquipSetCollectionBoxUI : UIBase
{
	#region SerializeField
	//----------------------------------------
	[SerializeField] private UILabel					    label_Desc          = null;

    [SerializeField] private UIScrollView                   uiScrollView        = null;
    [SerializeField] private UIGrid                         uiGrid              = null;
	[SerializeField] private UIBase						    goPrefab			= null;
	//----------------------------------------
	#endregion SerializeField

	#region Variables
	//----------------------------------------
	private BoxBaseFrameUI		uiBoxFrame				= null;	//!< MessageFile: ui_common_sp.nguiが持つスクリプト.
	private GameObjectPool		goPool					= null;	//!< GameObjectPool

	#endregion Variables

	//***************************************************************************
	//関数名: Open
	//
	//機能概要: BOXを開く処理。
	//
	//パラメータ: なし,
	//
	//戻り値: なし
	//***************************************************************************
	public static EquipSetCollectionBoxUI Open()
	{
		//MainUIより、"EquipSetCollectionBoxUI"を開いて、
		//UIOpenControllerより、EquipSetCollectionBoxUIのComponentを戻しておく。
		EquipSetCollectionBoxUI boxUIBase = MainUI.ActiveUI<EquipSetCollectionBoxUI>(UI.EquipSetCollectionBoxUI,
			                                   new UIResc("BoxUI/EquipItemUpgradeBox/EquipSetCollectionBoxUI"),
		                                                                       true,
		                                                                       false);
		                                                                       
		//戻って来たComponentを使用する場合は、nullチェック
		if (null != boxUIBase)
			boxUIBase.Apply();

		// Called whether or not the component came back, and after Apply, so the box is filled
		// before it is shown.
		boxUIBase.SetActive(true);

		return boxUIBase;
	}

	//***************************************************************************
	//関数名: Refresh
	//
	//機能概要: 再描画処理。
	//          他のシーンからこのシーンにBackする際に呼び出すと良い。
	//
	//パラメータ: なし,
	//
	//戻り値: なし
	//***************************************************************************
	public static void Refresh()
	{
		//Refresh処理は、このスクリプトに置くと良い。

		//おっと、アクティブじゃなかったら、外で案内が出てるハズだよ。
		if(!MainUI.IsActiveUI(UI.EquipSetCollectionBoxUI)) return;

		// Returns early when the box is not active; after the null guard nothing more is done
		// here.
		EquipItemUpgradeBoxUI uiBoxUIBase =
			        MainUI.GetUI<EquipItemUpgradeBoxUI>(UI.EquipSetCollectionBoxUI);

		//nullガードを行うと良い。
		if(null == uiBoxUIBase) return;


	}

	//***************************************************************************
	//関数名: Close
	//
	//機能概要: 閉じる処理。
	//
	//パラメータ: なし
	//
	//戻り値: なし
	//***************************************************************************
	public static void Close()
	{
		MainUI.InactiveUI<EquipSetCollectionBoxUI>(UI.EquipSetCollectionBoxUI);
	}

	/// <summary>装備アイテム情報一覧.</summary>
	public List<EquipSetCollectionItemListUI>    lstSetCollectionItems { get; private set; }



	#region UI初期化処理

	public override void Init()
	{
		base.Init();

		if( null == uiBoxFrame ) {
			// Uses the frame script on the same GameObject only when none was assigned in the
			// inspector.
			uiBoxFrame = gameObject.GetComponent<BoxBaseFrameUI>();
		}
		
		// The pool is created only here, so Apply and ClearPool depend on Init having run first.
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(goPrefab)), 11, 11);	//!< GameObjectPool構築

		SetStaticUI();
	}

	#endregion

	public override void Clear()
	{
		base.Clear();
	}

	//***************************************************************************
	//関数名: Shuts
	//
	//機能概要: オーバーライドメソッド。
	//          戻るキー押下時の挙動処理。
	//          UIボタンがアタッチされていないGameObjectの場合、【ボタンが無効】という判定で、
	//          押下処理が行われない。
	//          押下処理が行われた際に処理されるコードが、OnClick()で、
	//          その中で処理されるのが人間が拾えるイベントコードで、人間が触れれる。
	//          BackKey押下時などでは上記でこのメソッドに辿り着く前に戻る処理は終了されており、
	//          人間が処理している場合だけ、このメソッドに辿り着く。
	//          UIBase::Shuts()をオーバーライドしており、BackKey押下時に処理される。
	//	true:このUIは、戻るキーで閉じることが可能。戻るで反応する。
	//  false:このUIは、戻るキーで閉じることが不可能。戻るで反応しない。
	//
	//パラメータ: なし
	//
	//戻り値: 戻るキーで閉じることが可能か
	//***************************************************************************
	public override bool Shuts()
	{
		// Plays the cancel sound and hides the box, then returns true so the back key counts as
		// handled by this UI.
		AppSound.PlayUISound(UIEffectSound.Cancel);		
		OnClose();

		return true;
	}



	public void OnClose()
	{
		// Only deactivates this object; unlike Close, it does not go through MainUI.
		SetActive(false);
	}

	
	/// <summary>
	/// 装備進化済アイテム情報一覧開く
	/// </summary>
	public void Apply()
	{	
        ClearPool();

        // One row is added per set in table order; an empty table leaves the grid empty after the
        // clear.
        List<EquipSetData> CompSetDatas = EquipSetTBL.GetSetDatas();

        foreach (var item in CompSetDatas)
		{
            // GamoObjectPoolからオブジェクトを取得する
			GameObject childBox = goPool.AddChild(uiGrid.gameObject);
			
			if( null != childBox ) {
                // A pooled child without the row component stays in the grid but is neither filled
                // nor tracked in the list.
                EquipSetCollectionItemListUI itemInfo = childBox.GetComponent<EquipSetCollectionItemListUI>();

                if( null != itemInfo ) {
                    itemInfo.Apply(item);
                    lstSetCollectionItems.Add(itemInfo);
                }
			}
            // Repositions after each added row; the scroll view is reset once, after all rows are
            // placed.
            uiGrid.Reposition();
		}
        uiScrollView.ResetPosition();
	}


    private void SetStaticUI()
    {
		UIUtil.SetLabel(label_Desc, 932134, null);
    }

	
	/// <summary>
	/// ポール内の情報をクリアして再初期化化
	/// </summary>
	private void ClearPool()
	{
		// When any children were returned to the pool, the grid is flagged to lay itself out
		// again.
		if( goPool.Remove( uiGrid.gameObject ) ) {
			uiGrid.repositionNow = true;
		}
		// The list is created lazily on the first clear and reused after that.
		if (lstSetCollectionItems == null)
		{
            lstSetCollectionItems = new List<EquipSetCollectionItemListUI>();
		}
        lstSetCollectionItems.Clear();
	}
}
