/*
 * Builds and refreshes the friendly-match lobby panel from the data in
 * Singleton<VersusManager>.Inst.vsCurrent. Apply loads the top, bottom and middle versus panels,
 * enables the host-only controls, fills the stadium list, and then calls Refresh. Refresh shows
 * the starters, the stadium and the mode label. The button handlers change no match data
 * themselves. They pass each choice out through the on* delegates, which the owning scene must
 * assign before Apply, because Apply copies onRoasterChange into the bottom panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;
using Versus;

public class FriendShipMatchMainUI : UIManager {
    VersusMatchTop uiMatchTop;
    VersusMatchFriendBottom uiMatchBottom;
    VersusMatchMiddle uiMatchMiddle;
    /// <summary>
    /// The order matters: GetModeTypeIndex casts these values to index toggle_Inning, and each
    /// toggle i gets label 912202 + i, the same ids that GetModeTypeString returns for each mode.
    /// </summary>
    enum ModeType {
        ACTION_1,
        ACTION_4,
        ACTION_9,
        FULLCOUNT,
        SiMUL,
    }
    [SerializeField] UILabel[] label;
    /// <summary>
    /// These are indexed directly by each team's starter value, so each array needs at least
    /// starter + 1 entries; onSp1 to onSp5 send starters 0 to 4.
    /// </summary>
    [SerializeField] UIToggleGx[] toggle_HomeSp;
    [SerializeField] UIToggleGx[] toggle_AwaySp;
    /// <summary>
    /// Index 1 is hidden when the home team is the playing team, index 0 otherwise.
    /// </summary>
    [SerializeField] GameObject[] FieldGroup;
    [SerializeField] GameObject InningGroup;
    [SerializeField] UIToggleEx[] toggle_Inning;

    [SerializeField] UIButtonEx btn_Inning;
    [SerializeField] UIButtonEx btn_Ground;

    [SerializeField] GameObject GroundGroup;

    [SerializeField] GameObjectPool pool;
    [SerializeField] UIGrid Grid;
    [SerializeField] UIScrollView scroll;
    [SerializeField] GameObject leagueSelectGroup;

    public System.Action onRoasterChange;
    public Action<int> onSpChange;
    public Action<int> onGroundChange;
    public Action<int, int, int> onModeChange;
    public Action<bool> onMatchStart;
    /// <summary>
    /// Starts at 3, with both low bits set; OnAL flips bit 1 and OnNL flips bit 2, and each then
    /// rebuilds the stadium list.
    /// </summary>
    int FilterType = 3;
    public override void Init() {
        UIUtil.SetLabel(this.label[0], 900402);
        UIUtil.SetLabel(this.label[1], 900403);

        base.Init();
    }

    public override void Clear() {
        base.Clear();
    }
    /// <summary>
    /// Each sub-panel field is set only if AttachObjectEx succeeds, and Refresh uses uiMatchBottom
    /// and uiMatchMiddle without a null check, so both must attach.
    /// </summary>
    public void Apply() {

        UnityEngine.GameObject obj = MakeOBJ(new UIResc("Versus/VersusMatchTop"));
        if (GameObjectUtil.AttachObjectEx(gameObject, obj)) {
            this.uiMatchTop = obj.GetComponent<VersusMatchTop>();
            this.uiMatchTop.Initalize(Singleton<VersusManager>.Inst.vsCurrent, false);
        }
        obj = MakeOBJ(new UIResc("Versus/VersusMatchFriendBottom"));
        if (GameObjectUtil.AttachObjectEx(gameObject, obj)) {
            this.uiMatchBottom = obj.GetComponent<VersusMatchFriendBottom>();
            this.uiMatchBottom.Initalize(Singleton<VersusManager>.Inst.vsCurrent);
            // This copies the delegate's current value, so onRoasterChange has to be set before
            // Apply runs.
            this.uiMatchBottom.onRoasterChange = this.onRoasterChange;
            this.uiMatchBottom.MatchStart = this.OnMatchStart;

        }
        obj = MakeOBJ(new UIResc("Versus/VersusMatchMiddle"));
        if (GameObjectUtil.AttachObjectEx(gameObject, obj)) {
            this.uiMatchMiddle = obj.GetComponent<VersusMatchMiddle>();
            this.uiMatchMiddle.Init();
            this.uiMatchMiddle.Apply(Singleton<VersusManager>.Inst.vsCurrent);
            this.uiMatchMiddle.HideTimer();
        }
        // The league selector is shown only when Config.isCYVERA is set.
        leagueSelectGroup.SetActive(Config.isCYVERA);
        if (Singleton<VersusManager>.Inst.vsCurrent != null) {
            FieldGroup[Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo.homeTeam.isPlayTeam ? 1 : 0].SetActive(false);
            // Only the side whose home team is the playing team can change innings or ground; the
            // other side sees both buttons disabled.
            if (Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo.homeTeam.isPlayTeam) {
                this.btn_Inning.isEnabled = true;
                this.btn_Ground.isEnabled = true;

            }
            else {
                this.btn_Inning.isEnabled = false;
                this.btn_Ground.isEnabled = false;
            }
        }
        // Preselects the toggle for the current mode, using the same precedence as the label:
        // FullCount, then Simul, then innings.
        toggle_Inning[(int)GetModeTypeIndex()].value = true;
        for (int i = 0; i < toggle_Inning.Length; i++) {
            UIUtil.SetLabel(toggle_Inning[i].textLabel, 912202 + i);
        }
        GroundGroup.gameObject.SetActive(false);
        SetGround();
        Refresh();
    }

    /// <summary>
    /// Rebuilds the ground list from scratch. The first entry has param 0 and label 912207, then
    /// one entry follows for each stadium marked isUsed, keyed by its uID. The entry whose param
    /// equals setInfo.stadiumID is then selected, so stadiumID 0 selects the first entry.
    /// </summary>
    private void SetGround() {
        pool.Remove(Grid.gameObject);
        var obj = pool.AddChild(Grid.gameObject);
        UIActionButton.Active(obj, 0, OnGround); ;
        UIToggleEx toggle = obj.GetComponent<UIToggleEx>();

        UIUtil.SetLabel(toggle.textLabel, 912207);
        toggle.param = 0;

        var data = StadiumTBL.GetDicData();
        foreach (var d in data) {
            if (!d.Value.isUsed)
                continue;
            obj = pool.AddChild(Grid.gameObject);
            UIActionButton.Active(obj, d.Value.uID, OnGround); ;
            toggle = obj.GetComponent<UIToggleEx>();

            UIUtil.SetLabel(toggle.textLabel, d.Value.name);
            toggle.param = d.Value.uID;
        }
        scroll.ResetPosition();
        Grid.Reposition();
        // The first pass sets startsActive on every matching entry and clears it on the rest; the
        // second pass turns on value only for the first match.
        for (int i = 0; i < Grid.transform.childCount; ++i) {
            if ((Int32)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param == Singleton<VersusManager>.Inst.vsCurrent.setInfo.stadiumID) {
                Grid.transform.GetChild(i).GetComponent<UIToggleEx>().startsActive = true;
            }
            else {
                Grid.transform.GetChild(i).GetComponent<UIToggleEx>().startsActive = false;
            }
        }
        for (int i = 0; i < Grid.transform.childCount; ++i) {
            if ((Int32)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param == Singleton<VersusManager>.Inst.vsCurrent.setInfo.stadiumID) {
                Grid.transform.GetChild(i).GetComponent<UIToggleEx>().value = true;
                break;
            }
        }
    }
    /// <summary>
    /// Returns without doing anything when there is no current versus info. It also closes both the
    /// ground and the inning popups, so a choice made in a popup stays visible until the next
    /// Refresh.
    /// </summary>
    public void Refresh() {
        if (Singleton<VersusManager>.Inst.vsCurrent == null) {
            return;
        }
        this.uiMatchBottom.Refresh();
        this.uiMatchMiddle.Refresh();

        GroundGroup.SetActive(false);
        InningGroup.SetActive(false);
        toggle_HomeSp[Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo.homeTeam.starter].value = true;
        toggle_AwaySp[Singleton<VersusManager>.Inst.vsCurrent.vsMatchInfo.awayTeam.starter].value = true;

        // When the stadium id has no data, for example id 0, the label falls back to 912207, the
        // same text as the list's first entry.
        var stadiumdata = Manage.Utility.GetStadiumData(Singleton<VersusManager>.Inst.vsCurrent.setInfo.stadiumID);
        if (stadiumdata != null) {
            UIUtil.SetLabel(btn_Ground.textLabel, stadiumdata.name);
        }
        else {
            UIUtil.SetLabel(btn_Ground.textLabel, 912207);
        }

        UIUtil.SetLabel(btn_Inning.textLabel, GetModeTypeString());
    }

    public void onSp1() {
        onSpChange.Invoke(0);
    }
    public void onSp2() {
        onSpChange.Invoke(1);
    }
    public void onSp3() {
        onSpChange.Invoke(2);
    }
    public void onSp4() {
        onSpChange.Invoke(3);
    }
    public void onSp5() {
        onSpChange.Invoke(4);
    }
    void OnMatchStart(bool IsHost) {
        onMatchStart.Invoke(IsHost);
    }
    public void OnShowInning() {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        InningGroup.SetActive(true);
    }
    /// <summary>
    /// Each mode sends (inning, rule, playtype): the action modes send 1, 4 or 9 innings with rule
    /// 0 and playtype 0. FullCount sends 9 innings with rule 1, and Simul sends 9 innings with
    /// playtype 1.
    /// </summary>
    public void OnInningAction1() {
        onModeChange.Invoke(1, 0, 0);
    }
    public void OnInningAction4() {
        onModeChange.Invoke(4, 0, 0);
    }
    public void OnInningAction9() {
        onModeChange.Invoke(9, 0, 0);
    }
    public void OnInningFullCount() {
        onModeChange.Invoke(9, 1, 0);
    }
    public void OnInningSimul() {
        onModeChange.Invoke(9, 0, 1);
    }
    public void OnShowGround() {

        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        GroundGroup.SetActive(true);
    }

    /// <summary>
    /// Finds the list entry whose param equals index. If that entry is already the current stadium,
    /// the popup just closes and no event is raised. Otherwise onGroundChange fires and the popup
    /// stays open until Refresh. An index with no matching entry does nothing.
    /// </summary>
    public void OnGround(int index) {
        for (int i = 0; i < Grid.transform.childCount; ++i) {
            if ((Int32)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param == index) {
                if ((Int32)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param == Singleton<VersusManager>.Inst.vsCurrent.setInfo.stadiumID) {
                    GroundGroup.SetActive(false);
                    return;
                }
                onGroundChange.Invoke((Int32)Grid.transform.GetChild(i).GetComponent<UIToggleEx>().param);
                break;
            }
        }
    }
    public void OnAL() {
        FilterType = FilterType ^ 1;
        SetGround();
    }

    public void OnNL() {
        FilterType = FilterType ^ 2;
        SetGround();
    }
    /// <summary>
    /// Checked in order, so FullCount wins over Simul, and Simul wins over the inning count. Any
    /// inning type other than 1 or 4 gets the 9-inning label 912204.
    /// </summary>
    private string GetModeTypeString() {
        if (Singleton<VersusManager>.Inst.vsCurrent.setInfo.ruleType == Match.GameRule.FullCount)
            return Manage.Utility.GetString(912205);
        else if (Singleton<VersusManager>.Inst.vsCurrent.setInfo.playType == Match.PlayType.Simul)
            return Manage.Utility.GetString(912206);
        else if (Singleton<VersusManager>.Inst.vsCurrent.inningType == eInningType.Inning1)
            return Manage.Utility.GetString(912202);
        else if (Singleton<VersusManager>.Inst.vsCurrent.inningType == eInningType.Inning4)
            return Manage.Utility.GetString(912203);
        else
            return Manage.Utility.GetString(912204);

    }
    /// <summary>
    /// Must keep the same precedence as GetModeTypeString, or the selected toggle and the button
    /// label will disagree.
    /// </summary>
    private ModeType GetModeTypeIndex() {
        if (Singleton<VersusManager>.Inst.vsCurrent.setInfo.ruleType == Match.GameRule.FullCount)
            return ModeType.FULLCOUNT;
        else if (Singleton<VersusManager>.Inst.vsCurrent.setInfo.playType == Match.PlayType.Simul)
            return ModeType.SiMUL;
        else if (Singleton<VersusManager>.Inst.vsCurrent.inningType == eInningType.Inning1)
            return ModeType.ACTION_1;
        else if (Singleton<VersusManager>.Inst.vsCurrent.inningType == eInningType.Inning4)
            return ModeType.ACTION_4;
        else
            return ModeType.ACTION_9;
    }

}
