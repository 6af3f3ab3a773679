/*
 * Opens the package box through a shop request. A waiting indicator covers the request. On success
 * the box is activated, set up for a non-returning user and filled; on failure only the indicator
 * is cleared.
 */
using UnityEngine;


public class NewUserPakageBoxUI : SpecialUserPakageBoxUI{
	

	public void OnClickWithdrawal(){
		WithdrawalUI.Open();
	}

	#region Send 
	public static void Open() {
		WaitingUI.Active( true, true );
		GoodsManager.Inst.ShopOpen( OpenPopup, OpenFail );
	}
	#endregion

	#region Receive
	private static void OpenPopup( int mc, int sc ) {
		WaitingUI.Active( false, true );
		NewUserPakageBoxUI box = MainUI.ActiveUI<NewUserPakageBoxUI>( UI.NewUserPakageBoxUI, new UIResc( "Shop/NewUserPakageBoxUI" ), true, false );
		if( null == box ) {
			return;
		}

		box.Setup( false );
		box.Apply();
	}

	private static void OpenFail() {
		WaitingUI.Active( false, true );
	}
	#endregion
}
