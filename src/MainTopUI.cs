/*
 * Runs the top bar through the static main property. Active shows or hides the bar together with
 * its special banner and sets the panel depth, passing the same depth to the banner. When the bar
 * is shown, Active refreshes the team name, logo, club icon, money and quick menu. Awake records
 * the default depth and registers CheckScene for scene changes. CheckScene hides the quick-menu
 * buttons in scenes listed in QuickMenuBlockTBL and slides the background left by the quick-menu
 * sprite width. ApplySpacialShop creates the banner UI when the first valid data arrives and
 * forwards every later update to it.
 */
using UnityEngine;
using Manage;

public class MainTopUI : UIBase
{
	#region Singleton Implement
	static public MainTopUI main {get;set;}
	#endregion
	
	#region Inspector variables
	public BannerSpacialUI		banner_Spacial	= null;
	public GameObject			group_BG		= null;
	public UISprite				sprite_QuickBG	= null;
	public QuickMenuUI			quickMenuUI		= null;

	public UILabel				label_TeamName	= null;
	public UITweenNumber		label_Gold		= null;
	public UITweenNumber		label_Cash		= null;

	public UISprite				sprite_TeamLogo	= null;
	public UISprite				sprite_ClubIcon = null;
	public UIButton				button_ClubBuff = null;

	#endregion // Inspector variables

	/// <summary>
	/// -1 means no default depth has been captured yet.
	/// </summary>
	int	defalutDepth = -1;

	/// <summary>
	/// Awake this instance.
	/// </summary>

	void Awake()
	{
		defalutDepth = GetComponent<UIPanel>().depth;

		// CheckScene reads main on every scene change, so main must be set by then.
		AppScene.OnChangeScene(CheckScene);
	}

	public static void Active(bool bActive = true, int depth = -1)
	{
		if (main != null)
		{
			// Captures the default here if Awake has not stored one yet.
			if (main.defalutDepth == -1) { main.defalutDepth = main.GetComponent<UIPanel>().depth; }

			main.SetActive(bActive);

			if (main.banner_Spacial != null)
				main.banner_Spacial.Active(bActive);

			// -1 restores the recorded default depth; any other value is applied as given.
			if (depth != -1) {
				main.GetComponent<UIPanel>().depth = depth;
			} 
			else if (main.defalutDepth != -1) {
				main.GetComponent<UIPanel>().depth = main.defalutDepth;
			}

			if (null != main.banner_Spacial) {
				// The raw depth goes to the banner: -1 makes it restore its own default, and any
				// other value puts it two above.
				main.banner_Spacial.SetDepth(depth);
			}
		}

		// Runs only once the bar exists, so showing it earlier does not refresh anything.
		if (bActive && main != null)
		{
			MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);
			MainTopUI.ApplyQuickMenu(main.GetComponent<UIPanel>().depth);
		}
	}

	public static void RefreshMyMoney()
	{
		if (null != main) {
			main.label_Gold.Set(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
			main.label_Cash.Set(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));
		}
	}
	
	public static void RefreshClubInfo()
	{
		if (main.sprite_ClubIcon != null && main.button_ClubBuff != null)
		{
			if (Singleton<ClubManager>.Inst.isJoin)
			{
				Club.Utility.SetAuthImage(main.sprite_ClubIcon, Singleton<ClubManager>.Inst.myMemberInfo.authLevel);
				
				// Members get their authority icon at half scale; non-members get the "-" sprite,
				// 2 pixels wide.
				main.sprite_ClubIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}
			else	// on not join
			{
				main.sprite_ClubIcon.spriteName = "-";
				main.sprite_ClubIcon.width = 2;
			}
		}

		// The club buff button is hidden at the end whatever the join state.
		UIUtil.SetActive(main.button_ClubBuff, false);
	}
	
	public static void ApplyMyTeamInfo(UserBase userBase)
	{
		UIUtil.SetLabel(main.label_TeamName, userBase.TeamName);

		TeamListData data =  TeamListTBL.GetData( userBase.TeamID);
		if( data != null)
			UIUtil.SetSprite(Utility.GetTeamSymbolAtlas(main.sprite_TeamLogo), data.teamSymbol);

		RefreshClubInfo();

		RefreshMyMoney();
	}

	public static void ApplySpacialShop(BannerSpacialData data)
	{
		// The banner UI is created only for unexpired data when none exists yet; invalid data
		// still reaches an existing banner so it can hide itself.
		if (null != data && data.expireTimer.isExpire == false && main.banner_Spacial == null) {
			main.banner_Spacial = MainUI.ActiveUI<BannerSpacialUI>(UI.BannerSpacialUI, new UIResc("MainMenu/BannerSpacialUI"), true, true);
		}

		if (main.banner_Spacial != null) {
			main.banner_Spacial.ApplySpacialShop(data);
		}
	}
	
	public static void ApplyQuickMenu(int depth = -1, bool bActive = true)
	{
		if (main.quickMenuUI != null)
		{
			// Only the depth is forwarded to the quick menu.
			main.quickMenuUI.Apply(depth);
		}
	}
	
	public static void CheckScene(SceneType sceneType, int subType)
	{
		if (main.quickMenuUI == null) return;

		// Scenes listed in the block table hide the quick buttons.
		bool	isExist = QuickMenuBlockTBL.IsExistInList(sceneType, subType);
		SetActiveQuickButton(!isExist);
	}

	public static void SetActiveQuickButton(bool isActive)
	{
		main.quickMenuUI.SetActiveButton(isActive);

		if (main.group_BG != null && main.sprite_QuickBG != null)
		{
			if (isActive) {
				main.group_BG.transform.localPosition = Vector3.zero;
			} else {
				// Shifts the background left by the sprite width; for example, a width of 120 puts
				// it at (-120, 0).
				main.group_BG.transform.localPosition = new Vector3(-main.sprite_QuickBG.width, 0);
			}
		}
	}

	/// <summary>
	/// Raises the star shop event.
	/// </summary>
	public void OnStarShop()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// If the shop popup is already open, it switches category; otherwise it opens at the same
		// category 6 and index 0.
		if (MainUI.IsActiveUI(UI.ShopPopup))
		{
			ShopPopUp.OpenCategory(6, 0);
		}
		else
		{
			ShopPopUp.Open(6, 0);
		}
	}

	public void OnClickClubBuff()
	{
		// Opens the buff box first, then requests the club's buff info.
		ClubBuffBoxUI.Open(ClubBuffBoxUI.Tap.Buff, ClubBuffBoxUI.FilterBuff.All, 0, ClubBuffBoxUI.Type.Show);
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_CLUB_BUFF_INFO();
	}
}
