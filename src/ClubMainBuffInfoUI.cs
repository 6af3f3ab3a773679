/*
 * Shows the club main screen's buff panel: one scroll item per buff slot, a fixed background
 * texture, and an optional block for the occupied stadium's stat bonus. Init sets the static title
 * string once, and Apply rebuilds everything from the club manager's current data. Opening a buff
 * box is not handled here; the click is passed to whatever callback the owner assigned.
 */
using UnityEngine;
using Club;
using Manage;
using Unit;

// 클럽 메인 화면 버프정보 UI
public class ClubMainBuffInfoUI : UIBase
{
    [SerializeField]
    private StringUIs unit_Strings = null;
    [SerializeField]
    private ScrollViewUI unit_ScrollView = null;
    [SerializeField]
    private UITexture texture_BG = null;
    [SerializeField]
    private GameObject go_OccupiedGroup = null;
    [SerializeField]
    private UILabel label_OccupiedTitle = null;
    [SerializeField]
    private UILabel label_OccupiedValue = null;

    // obj pool
    private GameObjectPool goPool = null;

    // 버프상자 오픈 요청 콜백
    public System.Action onOpenBuff = null;

    /// <summary>
    /// Threshold for dragging: the scroll view can be dragged only when there are more slots than
    /// this. For example, 3 slots leave it fixed and 4 slots make it draggable.
    /// </summary>
    private int cancelDragCount = 3;
    
    // properties
    private ClubManager clubMgr { get { return ClubManager.Inst; } }
    private Buffs buffs { get { return clubMgr.buffs; } }
    
    // 점령 클럽 경기장 ID
    private int stadiumID { get { return clubMgr.clubEmblem.stadiumID; } }

    // 초기화
    public override void Init()
    {
        base.Init();

        ApplyString();
    }

    // 적용
    public void Apply()
    {
        ApplyBuffItems();
        ApplyBG();
        ApplyOccupy();
    }

    // 문자열 적용
    private void ApplyString()
    {
        StringUIs.SetLabel(unit_Strings, 0, 970107);
    }

    // 푸시버프 아이템들 적용
    private void ApplyBuffItems()
    {
        if (unit_ScrollView == null)
            return;

        // Drag is switched on while the list is rebuilt, then set again by slot count once the
        // items are placed.
        unit_ScrollView.SetEnableByScrollView(true);
        unit_ScrollView.RemoveAll();
        for (int i = 0; i < buffs.buffSlot.Count; i++)
        {
            // Each slot gets a one-based position, so the first slot receives 1.
            ClubBuffItemUI itemUI = unit_ScrollView.AddItem<ClubBuffItemUI>();
            if (itemUI != null)
                itemUI.Apply(buffs.buffSlot[i], i + 1);
        }

        // Reposition lays out the new items, and ResetPosition scrolls back to the start, so a
        // rebuilt list does not keep the old offset.
        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
        unit_ScrollView.SetEnableByScrollView(cancelDragCount < buffs.buffSlot.Count ? true : false);
    }

    // 배경 텍스쳐 로드
    private void ApplyBG()
    {
        Texture2D texture = AssetLoader.LoadAsset<Texture2D>("Texture/Club/BackGround/C_BG_002");
        UIUtil.SetTexture(texture_BG, texture, false);
    }

    // 점령 클럽 정보 세팅
    private void ApplyOccupy()
    {
        ClubOccupyBuffRewardData bonusData = ClubOccupyBuffRewardTBL.GetData(stadiumID);
        // A club counts as occupying only when the reward table has a row for the emblem's stadium
        // ID.
        bool bIsOccupy = bonusData != null ? true : false;

        if (go_OccupiedGroup != null)
            UIUtil.SetActive(go_OccupiedGroup, bIsOccupy);

        if (label_OccupiedTitle != null)
        {
            // When there is no occupation, the labels keep their old text, but the group is hidden
            // above.
            if (bIsOccupy)
                UIUtil.SetLabel(label_OccupiedTitle, 970352);
        }

        if (label_OccupiedValue != null)
        {
            // bonusData is read only when bIsOccupy is true, so a missing table row never reaches
            // this call. The text combines the stat's name with its value.
            if (bIsOccupy)
                UIUtil.SetLabel(label_OccupiedValue, Manage.Utility.GetStringFormat(900073, Manage.Utility.GetAddStatName(bonusData.addStat.statType), bonusData.addStat.statValue));
        }
    }

    // 버프상자 오픈 클릭
    public void OnOpenBuffBox()
    {
        // The click does nothing when no callback is assigned.
        if (onOpenBuff != null)
            onOpenBuff();
    }

    // 사운드
    public void OnOkSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
}
