/*
 * Fills one tile of the team-management lobby for a given button kind and forwards taps on it as a
 * sub-scene type. Apply stores the kind and runs the matching Set* routine. That routine reads
 * several singleton managers and tables to write the title, up to four description rows, the
 * overall-progress bar and the event badge. Apply then resets the pressed look. OnPress and
 * OnRelease swap the background, cover and label colours, and each On* handler raises
 * onClickAction with one fixed sub-scene type. The nested StaffGroup shows the grades held in
 * staff slots 1 to 4 of a valid roster.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamManageLobbyItemUI : UIBase
{
    #region field
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UILabel[] label_DescTitle;
    [SerializeField] private UILabel[] label_Desc;
    [SerializeField] private UISprite[] sprite_Background;
    [SerializeField] private UISprite[] sprite_Cover;

    [SerializeField] private GameObject goProgressGroup;
    [SerializeField] private UISprite sprite_Overall;
    [SerializeField] private UILabel label_ProgressRate;
    [SerializeField] private UILabel label_Overall;

    [SerializeField] private GameObject go_EventGroup;
    [SerializeField] private NoticeMarkUI ui_NoticeMark;

    [SerializeField] private GameObject go_LockGroup;

    [SerializeField] private StaffGroup staffGroup;

    /// <summary>
    /// Starts at Max, which matches no case in Apply, until Apply records the real kind.
    /// </summary>
    private TeamManageLobbySelectUI.BTN btnType = TeamManageLobbySelectUI.BTN.Max;

    /// <summary>
    /// The owning select list assigns this on every Apply; each On* handler checks it for null
    /// before raising it.
    /// </summary>
    public System.Action<TeamManageSubScene.Type> onClickAction;
    #endregion

    #region [0] - Ãâ·Â°ü·Ã Ã³¸®

    /// <summary>
    /// Hides the lock overlay and writes the staff group's fixed title; the select list calls this
    /// once per tile before any Apply.
    /// </summary>
    public override void Init()
    {
        UIUtil.SetActive(go_LockGroup, false);
        staffGroup.Init();
    }

    public void Apply(TeamManageLobbySelectUI.BTN type)
    {
        btnType = type;

        // A kind without a case, such as Max, leaves the labels untouched but still reaches
        // OnRelease.
        switch (type)
        {
            case TeamManageLobbySelectUI.BTN.Roster_A: SetRoster(1); break;
            case TeamManageLobbySelectUI.BTN.Roster_B: SetRoster(2); break;
            case TeamManageLobbySelectUI.BTN.PlayerUpgrade: SetPlayerUpgrade(); break;
            case TeamManageLobbySelectUI.BTN.PlayerTrade: SetPlayerTrade(); break;
            case TeamManageLobbySelectUI.BTN.PlayerInven: SetPlayerInven(); break;
            case TeamManageLobbySelectUI.BTN.EquipManage: SetEquipManage(); break;
            case TeamManageLobbySelectUI.BTN.StaffInven: SetStaffInven(); break;
            case TeamManageLobbySelectUI.BTN.StaffManage: SetStaffManage(); break;
        }

        // Runs after the Set* routine, so the unpressed background and cover it shows replace
        // whatever the routine chose, and every label gets its resting colour.
        OnRelease();
    }

    private void SetRoster(int roster)
    {
        // Roster 1 gets the first title ID and any other number gets the second.
        SetTitle(roster == 1 ? 901046 : 901047);

        int totalOVR = 0;
        // A valid roster shows its deck name, price and staff; otherwise the tile shows the
        // purchase cost and the lock overlay and hides the staff group.
        bool isValidRoster = Manage.Utility.IsValidRoster(roster);
        if(isValidRoster)
        {
            totalOVR = Manage.Utility.GetLineupTotalOverall(roster);

            string moneyString = Manage.Utility.GetMoneyText(Manage.Utility.GetRosterPrice(roster), false);
            string deckName= Manage.Utility.GetTeamDeckName(roster, false);

            // An empty deck name is shown as a dash.
            SetDescInfo(0, 901052, deckName.Equals(string.Empty) ? "-" : deckName);
            SetDescInfo(1, 901053, moneyString);
			
			UIUtil.SetActive(sprite_Background[0], true);
			UIUtil.SetActive(sprite_Background[1], false);
			
			UIUtil.SetActive(sprite_Cover[0], true);
			UIUtil.SetActive(sprite_Cover[1], false);
			
			UIUtil.SetActive(go_LockGroup, false);
            staffGroup.SetActive(true);

            staffGroup.Apply(Singleton<StaffManager>.Inst.FindRoster(roster));
        }
        else
        {
            // The cost always comes from table entry 2, whichever roster was asked for; a missing
            // entry returns before the progress and event parts are set.
            ManageRosterAddData data = ManageRosterAddTBL.GetData(2);
            if (data == null)
                return;

            string costText = string.Empty;
            int costSTable = 0;
            // A positive cash price wins; otherwise the gold price is shown with its own format
            // ID, even when it is zero. Example: cash 0 and money 500 show 500 through format
            // 901062.
            if (0 < data.rosterAddCash)
            {
                costText = Manage.Utility.GetMoneyText(data.rosterAddCash, false);
                costSTable = 901061;
            }
            else
            {
                costText = Manage.Utility.GetMoneyText(data.rosterAddMoney, false);
                costSTable = 901062;
            }

            SetDescInfo(0, 901059, string.Empty);
            SetDescInfo(1, 901060, Manage.Utility.GetStringFormat(costSTable, costText));

			UIUtil.SetActive(sprite_Background[0], true);
			UIUtil.SetActive(sprite_Background[1], false);
			
			UIUtil.SetActive(sprite_Cover[0], false);
			UIUtil.SetActive(sprite_Cover[1], false);

            UIUtil.SetActive(go_LockGroup, true);
            staffGroup.SetActive(false);
        }

        // totalOVR stays 0 for an invalid roster, and the bar is hidden in that case anyway.
        SetProgressInfo(totalOVR, isValidRoster);
        SetEvnetInfo(false);
    }

    private void SetPlayerUpgrade()
    {
        SetTitle(901048);
        
        // Four rows are written here, so label_DescTitle and label_Desc each need at least four
        // entries.
        int enchantCount = Manage.Utility.GetEnchantableCardCount();
        SetDescInfo(0, 901054, Manage.Utility.GetStringFormat(901063, enchantCount));

        byte trainingCount = Singleton<TrainingManager>.Inst.lobbyData.trainingCount;
        SetDescInfo(1, 901055, Manage.Utility.GetStringFormat(901064, trainingCount));

        int awakenStandByCount = Manage.Utility.GetAwakenPlayerCount();
        SetDescInfo(2, 901076, Manage.Utility.GetStringFormat(901063, awakenStandByCount));

        int limitBreakCount = Manage.Utility.GetLimitBreakPlayerCount();
        SetDescInfo(3, 973030, Manage.Utility.GetStringFormat(901063, limitBreakCount));

        SetProgressInfo(0, false);

        // The badge shows if any one of these four events is active.
        if (Singleton<DynamicEventManager>.Inst.IsActive(DynamicEvent.Type.Enchant)
            || Singleton<DynamicEventManager>.Inst.IsActive(DynamicEvent.Type.EnchantStep)
            || Singleton<DynamicEventManager>.Inst.IsActive(DynamicEvent.Type.PlayerAwaken)
            || Singleton<DynamicEventManager>.Inst.IsActive(DynamicEvent.Type.LimitBreak))
        {
            SetEvnetInfo(true);
        }
        else
        {
            SetEvnetInfo(false);
        }
    }

    private void SetPlayerTrade()
    {
        SetTitle(901049);

        // The row shows the size of the list that GetNonRosterPlayers returns.
        int tradeCount = Singleton<CardManager>.Inst.GetNonRosterPlayers().Count;
        SetDescInfo(0, 901056, tradeCount.ToString());

        SetProgressInfo(0, false);
        SetEvnetInfo(false);
    }

    private void SetPlayerInven()
    {
        SetTitle(901050);

        int invenMaxCount = Singleton<CardManager>.Inst.invenCount;
        int currInvenCount = Singleton<CardManager>.Inst.cardCount;
        // Shown as current over max, e.g. 45/100.
        SetDescInfo(0, 901057, string.Format("{0}/{1}", currInvenCount, invenMaxCount));

        SetProgressInfo(0, false);
        SetEvnetInfo(false);
    }

    private void SetEquipManage()
    {
        SetTitle(901051);

        int enableEquipCount = Singleton<EquipManager>.Inst.GetNoneEquipsCount();
        // The out argument replaces this pre-made list; if the gather call returns false, the
        // count stays 0.
        List<ItemData> _outData = new List<ItemData>();

        int equipItemCount = 0;
        if(Singleton<ItemManager>.Inst.GatherItemByEffCategory(5, out _outData))
        {
            equipItemCount = _outData.Count;
        }
        SetDescInfo(0, 901065, enableEquipCount.ToString());
        SetDescInfo(1, 901066, equipItemCount.ToString());

        SetProgressInfo(0, false);

        // Either of the two equipment events turns the badge on.
        if (Singleton<DynamicEventManager>.Inst.IsActive(DynamicEvent.Type.EquipTranscend) || Singleton<DynamicEventManager>.Inst.IsActive(DynamicEvent.Type.EquipExpup))
        {
            SetEvnetInfo(true);
        }
        else
        {
            SetEvnetInfo(false);
        }
    }

    private void SetStaffInven()
    {
        SetTitle(901068);

        int staffInvenMax = Singleton<StaffManager>.Inst.invenCount;
        int staffInvenCurr = Singleton<StaffManager>.Inst.cardCount;
        // Shown as current over max, from the staff manager's counts.
        SetDescInfo(0, 901069, string.Format("{0}/{1}", staffInvenCurr.ToString(), staffInvenMax.ToString()));
        SetEvnetInfo(false);
    }

    private void SetStaffManage()
    {
        SetTitle(901070);

        // Upgrade and transcend targets share one format ID, and the training count uses another.
        int upgradeCount = Staff.Utility.GetUpgradeTargetList().Count;
        int transcentCount = Staff.Utility.GetTranscentTargetList().Count;
        int trainingCount = Staff.Utility.GetTrainingCount();

        SetDescInfo(0, 901071, Manage.Utility.GetStringFormat(901074, upgradeCount));
        SetDescInfo(1, 901072, Manage.Utility.GetStringFormat(901074, transcentCount));
        SetDescInfo(2, 901073, Manage.Utility.GetStringFormat(901075, trainingCount));

        if (Singleton<DynamicEventManager>.Inst.IsActive(DynamicEvent.Type.StaffExpup)
            || Singleton<DynamicEventManager>.Inst.IsActive(DynamicEvent.Type.StaffTranscent))
            SetEvnetInfo(true);
        else
            SetEvnetInfo(false);
    }

    private void SetTitle(int stringID)
    {
        UIUtil.SetLabel(label_Title, stringID);
    }

    /// <summary>
    /// index must lie inside both label arrays; an index out of range throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void SetDescInfo(int index, int descTitleID, string desc)
    {
        UIUtil.SetLabel(label_DescTitle[index], descTitleID);
        UIUtil.SetLabel(label_Desc[index], desc);
    }

    /// <summary>
    /// When isActive is false, the group is only hidden and its labels keep their old values.
    /// </summary>
    private void SetProgressInfo(int ovr, bool isActive)
    {
        UIUtil.SetActive(goProgressGroup, isActive);

        if (isActive)
        {
            // If there is no table row for this overall, the number and colour stay as before, but
            // the caption and fill are still set.
            TeamOVRShowData data = TeamOVRShowTBL.GetData(ovr);
            if (data != null)
            {
                UIUtil.SetLabel(label_ProgressRate, ovr, ContentsColorTBL.GetColor(data.colorID));
                UIUtil.SetColor(sprite_Overall, ContentsColorTBL.GetColor(data.colorID));
            }

            UIUtil.SetLabel(label_Overall, Manage.Utility.GetString(900912));
            // The fill is the overall divided by 150, e.g. 90 gives 0.6.
            sprite_Overall.fillAmount = ovr / 150f;
        }
    }

    private void SetEvnetInfo(bool isActive)
    {
        UIUtil.SetActive(go_EventGroup, isActive);
    }

    /// <summary>
    /// Pressed shows the second background and cover and swaps the title and row colours; released
    /// restores the first set. The loop is bounded by label_DescTitle.Length but also indexes
    /// label_Desc, so label_Desc must be at least as long.
    /// </summary>
    private void RefreshUIByMouseClickEvent(bool isPress)
    {
		UIUtil.SetActive(sprite_Background[0], !isPress);
		UIUtil.SetActive(sprite_Background[1], isPress);
			
		UIUtil.SetActive(sprite_Cover[0], !isPress);
		UIUtil.SetActive(sprite_Cover[1], isPress);
        
        label_Title.color = !isPress ? ContentsColorTBL.GetColor(7) : ContentsColorTBL.GetColor(11);

        for (int i = 0; i < label_DescTitle.Length; i++)
        {
            label_DescTitle[i].color = !isPress ? ContentsColorTBL.GetColor(11) : ContentsColorTBL.GetColor(7);
            label_Desc[i].color = !isPress ? ContentsColorTBL.GetColor(22) : ContentsColorTBL.GetColor(7);
        }
    }

    public void OnPress()
    {
        RefreshUIByMouseClickEvent(true);
    }

    public void OnRelease()
    {
        RefreshUIByMouseClickEvent(false);
    }

    /// <summary>
    /// Each handler maps to one fixed sub-scene type, whatever btnType holds.
    /// </summary>
    public void OnRosterA()
    {
        if (onClickAction != null) onClickAction(TeamManageSubScene.Type.Roster_A);
    }

    public void OnRosterB()
    {
        if (onClickAction != null) onClickAction(TeamManageSubScene.Type.Roster_B);
    }

    public void OnPlayerInven()
    {
        if (onClickAction != null) onClickAction(TeamManageSubScene.Type.PlayerInven);
    }

    public void OnPlayerTrade()
    {
        if (onClickAction != null) onClickAction(TeamManageSubScene.Type.PlayerTrade);
    }

    public void OnPlayerUpgrade()
    {
        if (onClickAction != null) onClickAction(TeamManageSubScene.Type.PlayerUpgrade);
    }

    public void OnEquipManage()
    {
        if (onClickAction != null) onClickAction(TeamManageSubScene.Type.EquipManage);
    }

    public void OnStaffManage()
    {
        if (onClickAction != null) onClickAction(TeamManageSubScene.Type.StaffManage);
    }

    public void OnStaffInven()
    {
        if (onClickAction != null) onClickAction(TeamManageSubScene.Type.StaffInven);
    }
    #endregion

    #region [1] - StaffGroup    
    /// <summary>
    /// Serialized inline, so its fields are assigned on the owning tile in the inspector.
    /// </summary>
    [Serializable]
    public class StaffGroup
    {
        [SerializeField] private GameObject root;
        [SerializeField] private UILabel label_Title;
        [SerializeField] private UISprite sprite_Manager;
        [SerializeField] private UILabel label_Manager;
        [SerializeField] private UISprite sprite_Pitcher;
        [SerializeField] private UILabel label_Pitcher;
        [SerializeField] private UISprite sprite_Batter;
        [SerializeField] private UILabel label_Batter;
        [SerializeField] private UISprite sprite_Head;
        [SerializeField] private UILabel label_Head;

        public void Init()
        {
            UIUtil.SetLabel(label_Title, string.Format("{0}:", Manage.Utility.GetString(925270)));
        }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        /// <summary>
        /// Reads roster slots 1 to 4 into the manager, pitcher, batter and head rows. An empty slot
        /// shows a dash with colour ID 11; a filled slot shows its grade text with colour ID 12, on
        /// both the sprite and the label.
        /// </summary>
        public void Apply(StaffRoster roster)
        {
            StaffBase card = roster[1];
            UIUtil.SetColor(sprite_Manager, ContentsColorTBL.GetColor(card != null ? 12 : 11));
            UIUtil.SetLabel(label_Manager, card != null ? StaffCard.Utility.GetGrade(card.grade) : "-", ContentsColorTBL.GetColor(card != null ? 12 : 11));

            card = roster[2];
            UIUtil.SetColor(sprite_Pitcher, ContentsColorTBL.GetColor(card != null ? 12 : 11));
            UIUtil.SetLabel(label_Pitcher, card != null ? StaffCard.Utility.GetGrade(card.grade) : "-", ContentsColorTBL.GetColor(card != null ? 12 : 11));

            card = roster[3];
            UIUtil.SetColor(sprite_Batter, ContentsColorTBL.GetColor(card != null ? 12 : 11));
            UIUtil.SetLabel(label_Batter, card != null ? StaffCard.Utility.GetGrade(card.grade) : "-", ContentsColorTBL.GetColor(card != null ? 12 : 11));

            card = roster[4];
            UIUtil.SetColor(sprite_Head, ContentsColorTBL.GetColor(card != null ? 12 : 11));
            UIUtil.SetLabel(label_Head, card != null ? StaffCard.Utility.GetGrade(card.grade) : "-", ContentsColorTBL.GetColor(card != null ? 12 : 11));
        }
    }
    #endregion
}
