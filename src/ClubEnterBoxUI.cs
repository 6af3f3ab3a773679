/*
 * Opens a join-request box for one club, showing its card, its description and an input for the
 * applicant's message. Open activates the box through MainUI and hands it a SetInfo, and Apply
 * fills the frame, card, description and input in that order. OnOK checks the message length and
 * sends the request through ClubInterface with the club key. OnClose clears the stored info and
 * hides the box.
 */
using Manage;
using UnityEngine;

public class ClubEnterBoxUI : UIBase
{
	[SerializeField] Unit.StringUIs unit_Strings;
	[SerializeField] ClubBoxBaseFrameUI frame_BoxUI;
	[SerializeField] UILabel label_ClubDesc;
	[SerializeField] UIInput input_UserDesc;
	[SerializeField] GameObject root_ClubCard;

	/// <summary>
	/// Created once under root_ClubCard, then refreshed in place on later Apply calls.
	/// </summary>
	ClubCardUI uiClubCard { get; set; }
	ClubEnterBoxUI.SetInfo setInfo { get; set; }

	#region Instance
	public static ClubEnterBoxUI Open(ClubEnterBoxUI.SetInfo setInfo)
    {
		ClubEnterBoxUI	uiBox = MainUI.ActiveUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI, new UIResc("Club/BoxUI/ClubEnterBoxUI"), true);

		if(null != uiBox) {
			// A false result from Apply is ignored here, so the box is returned even when some
			// parts were not filled.
			uiBox.Apply(setInfo);
        }

        return uiBox;
    }

    public static void Close()
    {
		ClubEnterBoxUI ui = MainUI.GetUI<ClubEnterBoxUI>(UI.ClubEnterBoxUI);
        if (ui != null)
            ui.OnClose();
	}
	#endregion

	#region Override
	public override void Init()
    {
        base.Init();

        ApplyStrings();
    }

    public override void Clear()
    {
        base.Clear();
    }

	public override bool Shuts()
	{
		OnClose();
        return true;
    }
	#endregion

	#region Apply
	/// <summary>
	/// Stops at the first step that returns false; the steps that already ran keep their changes,
	/// and the steps after it are skipped.
	/// </summary>
	public bool Apply(ClubEnterBoxUI.SetInfo setInfo)
    {
        if (setInfo == null || setInfo.isValid == false)
            return false;

        this.setInfo = setInfo;

        if (ApplyBox() == false)
            return false;

        if (ApplyClubCard() == false)
            return false;

        if (ApplyClubDesc() == false)
            return false;


        if (ApplyUserDesc() == false)
            return false;

        // The method returns true once every step succeeds.
        return true;
	}

	bool ApplyBox()
    {
        if (frame_BoxUI == null)
            return false;

        frame_BoxUI.SetTitle(970044);
        // The OK label depends on the join type, so auto-join clubs and approval clubs get
        // different button text.
        frame_BoxUI.SetOKButtonName(setInfo.clubBase.joinType == Club.JoinType.Auto ? 970009 : 970010);
        frame_BoxUI.SetCancelButtonName(900082);
        frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.OneButton);

        return true;
	}

    bool ApplyClubCard()
    {
        if (root_ClubCard == null)
            return false;

        if (uiClubCard == null){
            uiClubCard = ClubCardUI.Add(root_ClubCard, setInfo.clubBase);
        }else{
            uiClubCard.Apply(setInfo.clubBase);
        }

        // Reports failure when ClubCardUI.Add produced no card.
        return uiClubCard != null;
	}

    bool ApplyClubDesc()
    {
        if (label_ClubDesc == null)
            return false;

        SetLabel(label_ClubDesc, setInfo.clubBase.description);

        return true;
	}

    bool ApplyUserDesc()
    {
        if (input_UserDesc == null)
            return false;

        // Clearing the value lets the placeholder text show, and OnOK falls back to the same
        // string when nothing is typed.
        input_UserDesc.value = null;
        input_UserDesc.defaultText = Utility.GetString(970056);

        return true;
	}

    void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970045);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970046);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970042);
	}
	#endregion

	#region Callback
	public void OnClose()
    {
        setInfo = null;
        SetActive(false);
	}

    public void OnOK()
    {
		string _text = (input_UserDesc != null) ? input_UserDesc.value : null;
        // Empty or null input is replaced with the placeholder string, so a blank message still
        // sends text.
        _text = string.IsNullOrEmpty(_text) ? Utility.GetString(970056) : _text;

        // 글자 제한
        if(60 < _text.Length || _text.Length < 1) {
            MessageUI.Active(970155);
            return;
        }

        // Reads setInfo.clubBase, so it depends on Apply having stored info since the last
        // OnClose.
        ClubInterface.OnClubEnter(setInfo.clubBase.clubKey, _text);
	}

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
	}
	#endregion

	public class SetInfo
    {
        public SetInfo(Club.ClubBase clubBase)
        {
            this.clubBase = clubBase;
		}

        public bool isValid
        {
            get
            {
                return (clubBase != null);
			}
		}

		/// <summary>
		/// Set only through the constructor, so isValid depends on the value passed there.
		/// </summary>
		public Club.ClubBase clubBase { get; private set; }
	}
}
