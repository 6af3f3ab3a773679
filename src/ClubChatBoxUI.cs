using UnityEngine;
using Unit;

/// <summary>
/// The club live talk box: the chat lines of the club and an input to post one.
/// </summary>
public class ClubChatBoxUI : UIBase
{
    public class SetInfo
    {
        public Club.Board chattings;
    }

    [SerializeField] ScrollViewUI unit_ScrollView;
    [SerializeField] UIInput input_Chat;

    SetInfo setInfo { get; set; }

    public static ClubChatBoxUI Open(SetInfo setInfo)
    {
        ClubChatBoxUI ui = MainUI.ActiveUI<ClubChatBoxUI>(UI.ClubChatBoxUI, new UIResc("Club/BoxUI/ClubChatBoxUI"), true, false);
        if (null != ui) { ui.Apply(setInfo); }
        return ui;
    }

    /// <summary>Redraws the open box with the chat as it is now (after a new line came).</summary>
    public static new void Update()
    {
        ClubChatBoxUI ui = MainUI.GetUI<ClubChatBoxUI>(UI.ClubChatBoxUI);
        if (null != ui && ui.isActive) { ui.Refresh(); }
    }

    public static void Close()
    {
        ClubChatBoxUI ui = MainUI.GetUI<ClubChatBoxUI>(UI.ClubChatBoxUI);
        if (null != ui) { ui.OnClose(); }
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        if (setInfo == null) return;
        this.setInfo = setInfo;
        Refresh();
    }

    public void Refresh()
    {
        if (setInfo == null || setInfo.chattings == null || unit_ScrollView == null) return;
        unit_ScrollView.RemoveAll();
        for (int i = 0; i < setInfo.chattings.Count; ++i)
        {
            ClubChatItemUI item = unit_ScrollView.AddItem<ClubChatItemUI>();
            if (item != null) item.Apply(setInfo.chattings[i]);
        }
        unit_ScrollView.Reposition();
    }

    /// <summary>Posts the typed line to the club chat; an empty line is not sent.</summary>
    public void OnClickSend()
    {
        string desc = input_Chat != null ? input_Chat.value : string.Empty;
        if (string.IsNullOrEmpty(desc) || string.IsNullOrEmpty(desc.Trim())) return;
        ClubInterface.OnWriteLiveTalk(desc);
        input_Chat.value = string.Empty;
    }

    public void OnClose()
    {
        MainUI.InactiveUI<ClubChatBoxUI>(UI.ClubChatBoxUI);
    }
}
