/*
 * Popup for one step of a step mission. It shows the mission card and its six equipment slots at
 * the reward state, the reward panels comparing this step with the next, and the progress,
 * cooldown or finished state with the matching button. Apply and ApplyPreview both set
 * currentIndex and cInfo, then run ApplyPlayerReward, ApplyReward and ApplyCurrentData in that
 * order; all three read the shared AchievementManager stepMission state. The preview path draws
 * the card one step ahead and hides the action button, count and description. Button handlers
 * raise the caller's select-player, reward and finish callbacks, then close the popup.
 */
using UnityEngine;

public class StepMissionPopupUI : UIBase
{
	public dgOnUIEvent onClickSelectPlayer;
	/// <summary>
	/// Gets cInfo.btMissionStep after the half-second effect delay in OnClick_Enable.
	/// </summary>
	public dgOnUIEventArg1 onClickReward;
	public dgOnUIEvent onClickFinish;

	[SerializeField]	UILabel			label_Step;
	[SerializeField]	UILabel			label_StepName;
	[SerializeField]	UILabel			label_Desc;
	[SerializeField]	UILabel			label_complete;
	[SerializeField]	UILabel			label_count;
	[SerializeField]	GameObject		goEnableGroup;
	[SerializeField]	GameObject		goCoolTimeGroup;
	[SerializeField]	UIButton		btn_enable;
	[SerializeField]	UIButton		btn_cooltime;
	[SerializeField]	UILabel			label_cooltime;

	[SerializeField]	GameObject		goEmptyGroup;
	[SerializeField]	GameObject		goCardGroup;
	[SerializeField]	GameObject		goCardRootPos;
	[SerializeField]	GameObject		prefeb_Card;

	[SerializeField]	GameObject		eff_CardUp;
	[SerializeField]	GameObject		eff_EquipUp;
	[SerializeField]	GameObject		eff_Final;

	[SerializeField]	UILabel				label_cardEmpty;
	[SerializeField]	UILabel				label_equipItem;

	/// <summary>
	/// Indexed 0 to 5 by ApplyPlayerReward, so it needs at least six entries.
	/// </summary>
	[SerializeField]	StepMissionEquipItemUI[]	uiEquipItem;

	[SerializeField]	StepMissionRewardLevelUI		uiLevelUp;
	[SerializeField]	StepMissionRewardLevelUI		uiLevelUpItem;
	[SerializeField]	StepMissionRewardEquipUI		uiEquipGive;
	[SerializeField]	StepMissionRewardEquipUI		uiEquipGiveItem;
	[SerializeField]	StepMissionRewardEquipUI		uiEquipUp;
	[SerializeField]	StepMissionRewardEquipUI		uiEquipUpItem;
	
	[SerializeField]	StepMissionRewardEnchantUI		uiEnchantUp;
	[SerializeField]	StepMissionRewardEnchantUI		uiEnchantUpItem;

	/// <summary>
	/// The zero-based step shown; cInfo is looked up with currentIndex+1.
	/// </summary>
	int							currentIndex;
	StepMissionDate.StepReward	cInfo;

	private StepMissionInfo stepMissionMgr	{ get{ return Singleton<AchievementManager>.Inst.stepMission; } }

	//--------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_StepName, 938043);

		UIUtil.SetLabel(label_complete, 938042);
		UIUtil.SetLabel(label_cardEmpty, 938051);
		UIUtil.SetLabel(label_equipItem, 938074);
		
		UIUtil.SetButton(btn_cooltime, false, 938049);
		UIUtil.SetButton(btn_enable, true, 938050);
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	//--------------------------------------------------------------------------
	public override bool Shuts()
	{
		// Always handles back by hiding the popup.
		Close();
		return true;
	}

	private void Close()
	{
		this.SetActive(false);
	}
	
	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		Close();
	}

	public void ApplyPreview(StepMissionDate info, int step)
	{
		this.SetActive(true);
		
		currentIndex = step;
		// The table lookup is one-based, so step 0 reads the reward with index 1.
		cInfo = info.FindClearCountByIndex((byte)(currentIndex+1));
		// Once the mission is finished the label shows the index as is; otherwise it shows one
		// higher, so step 2 shows 3 while running.
		UIUtil.SetLabel(label_Step, ((stepMissionMgr.isFinish)? currentIndex : currentIndex+1).ToString() );

		ApplyPlayerReward(true);
		ApplyReward();

		ApplyCurrentData(true);

		ActivePreview(false);
	}

	public void Apply(StepMissionDate info, int step)
	{
		this.SetActive(true);
		
		currentIndex = step;
		cInfo = info.FindClearCountByIndex((byte)(currentIndex+1));
		UIUtil.SetLabel(label_Step, ((stepMissionMgr.isFinish)? currentIndex : currentIndex+1).ToString() );

		ApplyPlayerReward();
		ApplyReward();

		ApplyCurrentData();

		ActivePreview(true);
	}

	//--------------------------------------------------------------------------
	void ApplyPlayerReward(bool isPerview = false)
	{
		UIUtil.SetActive(goCardGroup, stepMissionMgr.isStarted == true);
		UIUtil.SetActive(goEmptyGroup, stepMissionMgr.isStarted != true);

		// CalcRewardEx fills the six slots. Before the mission starts they stay null, and each
		// slot UI hides both its icon and its sprite.
		EquipBase[] equipBase = new EquipBase[6];
		bool isPitcher = false;
		if( stepMissionMgr.isStarted == true )
		{
			byte eValue = 1;
			int lValue = 1;

			// 플레이어 그리기
			PlayerData pd = PlayerTBL.GetData(stepMissionMgr.playerID);
			// The preview asks for the state after the next step, while the normal view asks for
			// the current one.
			if( isPerview ) stepMissionMgr.CalcRewardEx(currentIndex+1, pd.IsPitcher(), ref eValue, ref lValue, ref equipBase);
			else 			stepMissionMgr.CalcRewardEx(currentIndex, pd.IsPitcher(), ref eValue, ref lValue, ref equipBase);

			int expInfo = 0;
			ManageLevelupExpData expData = ManageLevelupExpTBL.GetData(pd.kind, lValue, 0);
			if( expData != null ) expInfo = expData.levelupTotalExp;
			
			PlayerBase pb = PlayerFactory.BuildNewCard(stepMissionMgr.playerID, eValue, 0, expInfo);
			if( pb != null ) {
				pb.skillUID = stepMissionMgr.skillID;
				pb.SetRentalState( stepMissionMgr.tblDefine.IsTrade );
				isPitcher = pb.isPitcher;
				DualCardItem cardItem = UIUtil.GetPrefab<DualCardItem>(goCardRootPos, prefeb_Card);
				if( cardItem != null ) cardItem.Apply(pb);
			}
		}

		for(int i=0; i<equipBase.Length; ++i) {
			uiEquipItem[i].Apply(i, isPitcher, equipBase[i], stepMissionMgr.isStarted );
		}
	}

	void ApplyReward()
	{
		uiLevelUp.SetActive(false);
		uiLevelUpItem.SetActive(false);
		uiEquipGive.SetActive(false);
		uiEquipGiveItem.SetActive(false);
		uiEquipUp.SetActive(false);
		uiEquipUpItem.SetActive(false);
		uiEnchantUp.SetActive(false);
		uiEnchantUpItem.SetActive(false);

		UIUtil.SetActive(eff_CardUp, false);
		UIUtil.SetActive(eff_EquipUp, false);

		// All reward panels and effects were hidden above, so a missing step row leaves nothing
		// shown.
		if( cInfo == null ) return;

		byte eValue = 1;
		int lValue = 1;
		EquipBase equipItem =  null;

		byte pEValue = 1;
		int pLValue = 1;
		EquipBase pEquipItem =  null;

		PlayerEquipData pItem = null;
		PlayerData pd = PlayerTBL.GetData(stepMissionMgr.playerID);
		bool isPitcher = false;
		if( pd != null )
		{
			isPitcher = pd.IsPitcher();
			// The equipment slot of this step's reward item is passed to CalcReward below; 99 is
			// passed when no item or equip row is found.
			ItemTBLData item = ItemTBL.GetData(cInfo.GetEquipItemID(pd.IsPitcher()));
			if( item != null )	pItem = EquipListTBL.GetData(item.itemEffectValue);
		}

		// The two calls give the before values (currentIndex) and after values (currentIndex+1)
		// that each panel shows side by side.
		stepMissionMgr.CalcReward(currentIndex, isPitcher, ((pItem != null)? pItem.GetEquipSlot() : 99), ref eValue, ref lValue, ref equipItem);
		stepMissionMgr.CalcReward(currentIndex+1, isPitcher, ((pItem != null)? pItem.GetEquipSlot() : 99), ref pEValue, ref pLValue, ref pEquipItem);

		// 보상 카드 정보
		if( cInfo.isEnchantReward && pd != null )
		{
			PlayerData pd2 = PlayerTBL.GetData(stepMissionMgr.playerID);
			int expInfo = 0;
			int pExpInfo = 0;

			ManageLevelupExpData expData = ManageLevelupExpTBL.GetData(pd2.kind, lValue, 0);
			ManageLevelupExpData pExpData = ManageLevelupExpTBL.GetData(pd2.kind, pLValue, 0);
			if( expData != null ) expInfo = expData.levelupTotalExp;
			if( pExpData != null ) pExpInfo = pExpData.levelupTotalExp;

			PlayerBase pb = PlayerFactory.BuildNewCard(stepMissionMgr.playerID, eValue, 0, expInfo);
			PlayerBase pb2 = PlayerFactory.BuildNewCard(stepMissionMgr.playerID, pEValue, 0, pExpInfo);

			// With an item reward, the "Item" variant of each panel is used, which also shows that
			// item; the enchant panel also requires pd to exist.
			if( cInfo.isItemReward ) uiEnchantUpItem.ApplyPlayer( pb, pb2, cInfo.nRewardItemUID, cInfo.nRewardItemCount );
			else 					uiEnchantUp.ApplyPlayer( pb, pb2, cInfo.nRewardItemUID, cInfo.nRewardItemCount );
		}
		if( cInfo.isLevelReward ) {
			if( cInfo.isItemReward ) uiLevelUpItem.ApplyLevel( lValue, pLValue, cInfo.nRewardItemUID, cInfo.nRewardItemCount );
			else 					uiLevelUp.ApplyLevel( lValue, pLValue, cInfo.nRewardItemUID, cInfo.nRewardItemCount );
		}

		if( cInfo.isEquipReward ) {
			if( cInfo.isItemReward ) {
				// No equipment before this step means the reward gives a new item; otherwise it
				// upgrades one, and each case has its own panel.
				if( equipItem == null ) uiEquipGiveItem.ApplyEquip( equipItem, pEquipItem, cInfo.nRewardItemUID, cInfo.nRewardItemCount );
				else 					uiEquipUpItem.ApplyEquip( equipItem, pEquipItem, cInfo.nRewardItemUID, cInfo.nRewardItemCount );
			
			} else {
				if( equipItem == null ) uiEquipGive.ApplyEquip( equipItem, pEquipItem, cInfo.nRewardItemUID, cInfo.nRewardItemCount );
				else 					uiEquipUp.ApplyEquip( equipItem, pEquipItem, cInfo.nRewardItemUID, cInfo.nRewardItemCount );
			}
		}
	}

	//--------------------------------------------------------------------------
	public void OnClick_PlayerSelect()
	{
		// Closes only when a handler is assigned.
		if( onClickSelectPlayer != null ) {
			onClickSelectPlayer();
			Close();
		}
	}

	void OnReward()
	{
		if( onClickReward != null ) onClickReward(cInfo.btMissionStep);
		Close();
	}

	public void OnClick_Enable()
	{
		// A pending OnReward means a claim is already under way, so repeat taps are ignored.
		if( IsInvoking("OnReward") ) return;

		AppSound.PlayUISound(UIEffectSound.Ok);

		// If total clears have reached the goal, it plays the card or equip effect and claims
		// after 0.5 s; otherwise it jumps to the mission's target screen when click_1 is set.
		if( stepMissionMgr.currentAchievementCount >= cInfo.nSumClearCount ) {

			if( cInfo.isEnchantReward || cInfo.isLevelReward ) UIUtil.SetActive(eff_CardUp, true);
			if( cInfo.isEquipReward ) UIUtil.SetActive(eff_EquipUp, true);
			Invoke("OnReward", 0.5f);

		} else {
			if( cInfo.click_1 > 0 ) AppMove.Action(cInfo.click_1, cInfo.click_2);
		}
	}

	public void OnClick_CoolTime()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Acts only when the mission is finished; otherwise the tap just plays the sound.
		if( stepMissionMgr.isFinish ) {
			if( onClickFinish != null ) onClickFinish();
			Close();
		}
	}

	void ApplyCurrentData(bool isPreview = false)
	{
		UIUtil.SetActive(eff_Final, false);
		
		if( stepMissionMgr.isFinish ) {
			UIUtil.SetLabel(label_Desc, "");
			UIUtil.SetLabel(label_count, "");
		} else {
			// Progress shows only while the mission is running and the cooldown has expired.
			if( stepMissionMgr.isStarted && stepMissionMgr.nextTime.isExpire ) 
			{
				UIUtil.SetLabel(label_Desc, cInfo.descID);
				// Progress within this step is the step's own goal minus the clears still missing
				// from the cumulative goal. For example, nClearCount 5, nSumClearCount 12 and 9
				// done give 5-(12-9) = 2 of 5.
				UIUtil.SetLabel(label_count, Manage.Utility.GetStringFormat(938047, new object[2]{
					cInfo.nClearCount-(cInfo.nSumClearCount-stepMissionMgr.currentAchievementCount), cInfo.nClearCount}));
			} else {
				UIUtil.SetLabel(label_Desc, "");
				UIUtil.SetLabel(label_count, "");
			}
		}

		if( stepMissionMgr.isFinish == false )
		{
			// Only steps at or below currentRecvIndex get the enable or the cooldown group, chosen
			// by whether nextTime has expired.
			UIUtil.SetActive(goEnableGroup, stepMissionMgr.nextTime.isExpire && (stepMissionMgr.currentRecvIndex >= currentIndex));
			UIUtil.SetActive(goCoolTimeGroup, !stepMissionMgr.nextTime.isExpire && (stepMissionMgr.currentRecvIndex >= currentIndex));

			// Previews and steps past currentRecvIndex fall through to the else branch, which
			// shows a disabled enable button.
			if( (stepMissionMgr.currentRecvIndex >= currentIndex) && stepMissionMgr.isStarted && (isPreview == false) ) {
				UIUtil.SetButton(btn_enable, true, 938049);
				if( stepMissionMgr.nextTime.isExpire == false ) {
					UIUtil.SetLabel(label_cooltime, Manage.Utility.GetStringFormat(938048, new object[1]{Manage.Utility.ToExpireTimerStringStyle2(ref stepMissionMgr.nextTime)}));
					UIUtil.SetButton(btn_cooltime, false, 938049);

					// Each tick either closes the popup once the cooldown ends or runs this method
					// again, which starts the next one-second tick.
					StartCoroutine( doUpdateTimer(1.0f) );

				} else {
					// The button keeps its first label until the clears reach the step's total
					// goal.
					if( stepMissionMgr.currentAchievementCount >= cInfo.nSumClearCount ) {
						UIUtil.SetButton(btn_enable, true, 938050);
					}
				}

			} else {
				UIUtil.SetButton(btn_enable, false, 938049);
				UIUtil.SetActive(goCoolTimeGroup, false);
				UIUtil.SetActive(goEnableGroup, true);
			}

		} else {
			AppSound.PlayUISound(UIEffectSound.StepMission_Success);

			UIUtil.SetActive(goEnableGroup, false);
			UIUtil.SetActive(goCoolTimeGroup, true);

			// When finished, the label depends on whether endDate has expired, and the now-enabled
			// cooldown button raises onClickFinish.
			if( stepMissionMgr.endDate.isExpire == false ) {
				UIUtil.SetLabel(label_cooltime, 938056);
			} else {
				UIUtil.SetLabel(label_cooltime, 938062);
			}

			UIUtil.SetButton(btn_cooltime, true, 938055);
			UIUtil.SetActive(eff_Final, true);
		}
	}

	void ActivePreview(bool isActive)
	{
		UIUtil.SetActive(btn_enable, isActive);
		UIUtil.SetActive(label_count, isActive);
		UIUtil.SetActive(label_Desc, isActive);	
	}

	System.Collections.IEnumerator doUpdateTimer(float fSecond)
	{
		yield return new WaitForSeconds(fSecond);

		if( stepMissionMgr.nextTime.isExpire == true ) {
			this.Close();

		} else {
			ApplyCurrentData();
		}
	}
}
