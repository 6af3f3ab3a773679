/*
 * Shows the result of a player enchant. Open activates the UI and passes the base, material and
 * resulting players to Apply. On first use, Apply instantiates the 3D effect prefab and three card
 * copies and copies the effect's labels and groups into its own fields. It then fills the cards,
 * the price and the sound, and shows either the success or the failure layout. On success,
 * SetSuccessStat fills a seven-row before/after stat table. Apply records startTime, and
 * OnClick_Close and IsClose both refuse to close until seven seconds have passed since then.
 */
using UnityEngine;
using System;
using Manage;
using Unit;

public class EffectPlayerEnchant : UIBase
{
    // Editor Setting
    [SerializeField] private EffectPlayerEnchant3D  	    effectPlayerEnchant3D = null;
    /// <summary>
    /// Card prefab cloned three times, once each for the base, material and result cards.
    /// </summary>
    [SerializeField] private FrontCardItem              frontCardItem = null;

    /// <summary>
    /// group_Change and group_NonChange are alternatives inside the success layout. On success
    /// Apply turns on exactly one of them, and on failure it turns both off.
    /// </summary>
    [SerializeField]
    private GameObject      group_Change = null;
    [SerializeField]
    private GameObject      group_NonChange = null;
    [SerializeField]
    private GameObject      group_SuccessInfo = null;

    /// <summary>
    /// Rows of the stat comparison table. SetSuccessStat indexes 0 to 6 directly, so it needs at
    /// least seven entries, and each needs child labels named Label_1, Label_2 and Label_3.
    /// </summary>
    [SerializeField]
    private GameObject[]    group_SuccessStat = null;

    [SerializeField]
    private UILabel         label_SuccessTitle = null;

    // 연출 label
    private UILabel         label_Auction_Price = null;
    /// <summary>
    /// These label fields and the object fields below, up to group_Fail, stay null until
    /// LoadPlayerCard copies them from the instantiated 3D effect, so Apply must load before it
    /// touches them.
    /// </summary>
    private UILabel         label_Auction_Price_Title = null;
    private UILabel         label_EnchantResult = null;
    private UILabel         label_EnchantTitle = null;
    private UILabel         label_Touch = null;

    // 연출 obj
    private GameObject      cardPos_Player = null;
    private GameObject      cardPos_Material = null;
    private GameObject      cardPos_New = null;
    private GameObject      group_Success = null;
    private GameObject      group_Fail = null;

    // 연출obj
    private EffectPlayerEnchant3D effect3D = null;

    // 카드 2D
    private bool loadPlayerCard = false;

    /// <summary>
    /// Card clones parented under the three anchors of the 3D effect. They are created once and
    /// reused by every later Apply.
    /// </summary>
    private FrontCardItem       card_Player = null;
    private FrontCardItem       card_Material = null;
    private FrontCardItem       card_New = null;

    /// <summary>
    /// Set by each Apply. Before the first Apply it holds default(DateTime), so the elapsed time is
    /// huge and closing is allowed at once.
    /// </summary>
    private DateTime             startTime;

    // 선수 강화
    public void Apply( PlayerBase pb, PlayerBase pb_material, PlayerBase pb_new,  bool success )
    {
        // Recording the time first starts the seven-second window that blocks OnClick_Close and
        // makes IsClose return false.
        startTime = System.DateTime.Now;

        // Must run before the card and label calls below, because those fields are null until the
        // first load. Later calls return without doing anything.
        LoadPlayerCard();
        
        // Re-enables the 3D effect, which OnClick_Close hides, so a reused screen shows it again.
        UIUtil.SetActive(this.effect3D, true);

        card_Player.Apply(pb);
        card_Material.Apply(pb_material);
        card_New.Apply(pb_new);

        UIUtil.SetLabel(label_SuccessTitle, 925631, CustomColor.Color_04);
        UIUtil.SetLabel(label_Auction_Price_Title, 928005, CustomColor.Color_04);
        UIUtil.SetLabel(label_EnchantTitle, string.Empty);
        UIUtil.SetLabel(label_Touch, 925626, CustomColor.Color_11);

        // The price shown is the resulting player's pb_new.price, not the base player's.
        UIUtil.SetLabel(label_Auction_Price, Manage.Utility.GetMoneyText(pb_new.price), CustomColor.Color_07);

        // The failure branch hides every success-only group, including both overall groups.
        if (!success)
        {
            AppSound.PlayUISound(UIEffectSound.Enchant_Fail);

            UIUtil.SetActive(this.group_Success, false);
            UIUtil.SetActive(this.group_Fail, true);
            UIUtil.SetActive(this.group_Change, false);
            UIUtil.SetActive(this.group_NonChange, false);
            UIUtil.SetActive(this.group_SuccessInfo, false);
            
            UIUtil.SetLabel(this.label_EnchantResult, 925541, CustomColor.Color_11);

            // On failure the "old" unit shows pb's values and the current unit shows pb_new's,
            // matching the success branch.
            effect3D.unit_FailEnchant_old.Apply(pb.playerEnchant, pb.breakValue);
            effect3D.unit_FailEnchant.Apply(pb_new.playerEnchant, pb_new.breakValue);

        }
        else
        {
            AppSound.PlayUISound(UIEffectSound.Enchant_Success);

            UIUtil.SetActive(this.group_Success, true);
            UIUtil.SetActive(this.group_Fail, false);
            // Only a strictly higher new overall picks the change layout: 80 to 82 shows both
            // values. An equal or lower overall, such as 80 to 80, shows only the old value in
            // group_NonChange.
            if (pb.overall < pb_new.overall)
            {
                UIUtil.SetActive(this.group_Change, true);
                UIUtil.SetActive(this.group_NonChange, false);

                UIUtil.SetLabel(group_Change, "Label_Old", pb.overall, CustomColor.Color_11);
                UIUtil.SetLabel(group_Change, "Label_New", pb_new.overall, CustomColor.Color_22);
            }
            else
            {
                UIUtil.SetActive(this.group_Change, false);
                UIUtil.SetActive(this.group_NonChange, true);

                UIUtil.SetLabel(group_NonChange, "Label_Old", pb.overall, CustomColor.Color_22);

            }

            UIUtil.SetActive(this.group_SuccessInfo, true);

            effect3D.unit_SuccessEnchant.Apply(pb_new.playerEnchant, pb_new.breakValue);
            effect3D.unit_SuccessEnchant_old.Apply(pb.playerEnchant, pb.breakValue);
            UIUtil.SetLabel(this.label_EnchantResult, 925540, CustomColor.Color_22);

            // The stat table is filled only on success. On failure group_SuccessInfo is hidden, so
            // its rows keep whatever they last held.
            SetSuccessStat(pb, pb_new);
        }

    }

    /// <summary>
    /// Builds the effect and the cards once, guarded by loadPlayerCard. The flag is set before the
    /// work, so a second call never instantiates again.
    /// </summary>
    void LoadPlayerCard()
    {
        if (!loadPlayerCard)
        {
            this.loadPlayerCard = true;
            // The clone has no parent here, so zeroing localPosition puts it at the world origin.
            effect3D = UnityEngine.Object.Instantiate(this.effectPlayerEnchant3D);
            effect3D.transform.localPosition = Vector3.zero;

            this.cardPos_Player = effect3D.cardPos_Player;
            this.cardPos_Material = effect3D.cardPos_Material;
            this.cardPos_New = effect3D.cardPos_New;
            this.group_Success = effect3D.group_Success;
            this.group_Fail = effect3D.group_Fail;

            this.label_Auction_Price = effect3D.label_Auction_Price;
            this.label_Auction_Price_Title = effect3D.label_Auction_Price_Title;
            this.label_EnchantResult = effect3D.label_EnchantResult;
            this.label_EnchantTitle = effect3D.label_EnchantTitle;
            this.label_Touch = effect3D.label_Touch;

            this.card_Player = UnityEngine.Object.Instantiate(frontCardItem);
            this.card_Material = UnityEngine.Object.Instantiate(frontCardItem);
            this.card_New = UnityEngine.Object.Instantiate(frontCardItem);

            // Assigning transform.parent keeps the clone's world position and scale, so the
            // position and scale are reset below to the anchor's origin and unit scale.
            this.card_Player.transform.parent = cardPos_Player.transform;
            this.card_Material.transform.parent = cardPos_Material.transform;
            this.card_New.transform.parent = cardPos_New.transform;

            card_Player.transform.localPosition = Vector3.zero;
            card_Material.transform.localPosition = Vector3.zero;
            card_New.transform.localPosition = Vector3.zero;

            card_Player.transform.localScale = Vector3.one;
            card_Material.transform.localScale = Vector3.one;
            card_New.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Column Label_2 gets the before value from lpb, Label_3 the after value from rpb, and Label_1
    /// the localized stat name. The pitcher or batter stat set is chosen from lpb alone, so both
    /// columns use the same stat set whatever rpb's role is.
    /// </summary>
    void SetSuccessStat(PlayerBase lpb, PlayerBase rpb)
    {
        if (lpb.isPitcher)
        {
            UIUtil.SetLabel(group_SuccessStat[0], "Label_2", lpb.GetStat(PlayerAddStat.P_Control).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[1], "Label_2", lpb.GetStat(PlayerAddStat.P_Movement).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[2], "Label_2", lpb.GetStat(PlayerAddStat.P_Power).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[3], "Label_2", lpb.GetStat(PlayerAddStat.P_Speed).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[4], "Label_2", lpb.GetStat(PlayerAddStat.P_Stamina).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[5], "Label_2", lpb.GetStat(PlayerAddStat.P_Spirits).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[6], "Label_2", lpb.GetStat(PlayerAddStat.P_Recovery).ToString(), CustomColor.Color_07);
            

            UIUtil.SetLabel(group_SuccessStat[0], "Label_3", rpb.GetStat(PlayerAddStat.P_Control).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[1], "Label_3", rpb.GetStat(PlayerAddStat.P_Movement).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[2], "Label_3", rpb.GetStat(PlayerAddStat.P_Power).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[3], "Label_3", rpb.GetStat(PlayerAddStat.P_Speed).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[4], "Label_3", rpb.GetStat(PlayerAddStat.P_Stamina).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[5], "Label_3", rpb.GetStat(PlayerAddStat.P_Spirits).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[6], "Label_3", rpb.GetStat(PlayerAddStat.P_Recovery).ToString(), CustomColor.Color_22);
            

            // Each row's name is fetched by its own string key. When reordering rows, move all
            // three labels of a row together so names and values stay matched.
            UIUtil.SetLabel(group_SuccessStat[0], "Label_1", Manage.Utility.GetString(900001), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[1], "Label_1", Manage.Utility.GetString(900002), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[2], "Label_1", Manage.Utility.GetString(900000), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[3], "Label_1", Manage.Utility.GetString(900003), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[4], "Label_1", Manage.Utility.GetString(900004), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[5], "Label_1", Manage.Utility.GetString(900005), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[6], "Label_1", Manage.Utility.GetString(900006), CustomColor.Color_04);
        }
        else
        {
            UIUtil.SetLabel(group_SuccessStat[0], "Label_2", lpb.GetStat(PlayerAddStat.B_LContact).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[1], "Label_2", lpb.GetStat(PlayerAddStat.B_RContact).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[2], "Label_2", lpb.GetStat(PlayerAddStat.B_Power).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[3], "Label_2", lpb.GetStat(PlayerAddStat.B_Eye).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[4], "Label_2", lpb.GetStat(PlayerAddStat.B_Throw).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[5], "Label_2", lpb.GetStat(PlayerAddStat.B_Defense).ToString(), CustomColor.Color_07);
            UIUtil.SetLabel(group_SuccessStat[6], "Label_2", lpb.GetStat(PlayerAddStat.B_Speed).ToString(), CustomColor.Color_07);

            UIUtil.SetLabel(group_SuccessStat[0], "Label_3", rpb.GetStat(PlayerAddStat.B_LContact).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[1], "Label_3", rpb.GetStat(PlayerAddStat.B_RContact).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[2], "Label_3", rpb.GetStat(PlayerAddStat.B_Power).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[3], "Label_3", rpb.GetStat(PlayerAddStat.B_Eye).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[4], "Label_3", rpb.GetStat(PlayerAddStat.B_Throw).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[5], "Label_3", rpb.GetStat(PlayerAddStat.B_Defense).ToString(), CustomColor.Color_22);
            UIUtil.SetLabel(group_SuccessStat[6], "Label_3", rpb.GetStat(PlayerAddStat.B_Speed).ToString(), CustomColor.Color_22);
            
            UIUtil.SetLabel(group_SuccessStat[0], "Label_1", Manage.Utility.GetString(900008), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[1], "Label_1", Manage.Utility.GetString(900007), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[2], "Label_1", Manage.Utility.GetString(900009), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[3], "Label_1", Manage.Utility.GetString(900010), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[4], "Label_1", Manage.Utility.GetString(900013), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[5], "Label_1", Manage.Utility.GetString(900012), CustomColor.Color_04);
            UIUtil.SetLabel(group_SuccessStat[6], "Label_1", Manage.Utility.GetString(900011), CustomColor.Color_04);
        }
    }

    /// <summary>
    /// Clicks within seven seconds of the last Apply are ignored. Later clicks hide the 3D effect
    /// first, then this UI.
    /// </summary>
    public void OnClick_Close()
    {
        if ((System.DateTime.Now - startTime).TotalSeconds < 7)
        {
            return;
        }

        UIUtil.SetActive(effect3D.gameObject, false);
        UIUtil.SetActive(this, false);
    }

    /// <summary>
    /// Uses the same seven-second rule as OnClick_Close, so callers can poll it to learn whether a
    /// close click would take effect. Keep the two thresholds equal.
    /// </summary>
    public bool IsClose()
    {
        if ((System.DateTime.Now - startTime).TotalSeconds < 7)
        {
            return false;
        }

        return true;
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Always reports true after running the base shutdown.
    /// </summary>
    public override bool Shuts()
    {
        base.Shuts();
        return true;
    }

    /// <summary>
    /// Gets this screen through MainUI.ActiveUI with the EffectUI/EffectPlayerEnchant resource.
    /// Apply runs only when a UI comes back, and the result, which may be null, is returned to the
    /// caller.
    /// </summary>
    public static EffectPlayerEnchant Open(PlayerBase pb, PlayerBase pb_material, PlayerBase pb_new, bool success)
    {
        EffectPlayerEnchant ui = MainUI.ActiveUI<EffectPlayerEnchant>(UI.CardDraft, new UIResc("EffectUI/EffectPlayerEnchant"), true, false);
        if (null != ui)
        {
            ui.Apply(pb, pb_material, pb_new, success);
        }
        return ui;
    }

}
