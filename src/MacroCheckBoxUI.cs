/*
 * Modal four-digit code entry shown when the auction macro check trips. Open activates the UI,
 * builds a fresh code and a shuffled keypad through MacroCheckData, sets the description and
 * stores the success callback. Pad presses come back through OnClickNumPad, which fills the four
 * slots in order and supports delete. On OK it either closes the box and invokes onClearMacro, or
 * shows a message and starts over with a new code and pad order. index is the next slot to fill
 * and moves in step with userData.userSelNo.
 */
using System.Collections.Generic;
using UnityEngine;

public class MacroCheckBoxUI : UIBase
{
    #region Enum, Struct, Class

    /// <summary>
    /// Four-slot display holding the code to copy, the digits typed, and a box and arrow that mark
    /// the current slot.
    /// </summary>
    [System.Serializable]
    public class MacroCheckUserInfoUI
    {
        public UILabel[] label_CheckNo;
        public UILabel[] label_UserNo;
        public UISprite[] sprite_CurrBox;
        public UISprite[] sprite_CurrArrow;

        /// <summary>
        /// Writes nothing unless the label count matches the list count.
        /// </summary>
        public void SetCheckNo(List<string> lstValue)
        {
            if (label_CheckNo.Length != lstValue.Count)
                return;

            for (int i = 0; i < lstValue.Count; ++i)
            {
                UIUtil.SetLabel(label_CheckNo[i], lstValue[i]);
            }
        }

        /// <summary>
        /// Hides every box and arrow first, so at most one slot is marked. An index past the end
        /// leaves all of them hidden, which is how the marker disappears after the fourth digit.
        /// </summary>
        public void SetEnableSprite(int index, bool isEnable)
        {
            for (int i = 0; i < sprite_CurrBox.Length; ++i)
            {
                UIUtil.SetActive(sprite_CurrBox[i], false);
                UIUtil.SetActive(sprite_CurrArrow[i], false);
            }

            if (sprite_CurrBox.Length <= index)
                return;

            UIUtil.SetActive(sprite_CurrBox[index], isEnable);
            UIUtil.SetActive(sprite_CurrArrow[index], isEnable);
        }

        public void SetUserSelNo(int index, string value)
        {
            if (label_UserNo.Length < index)
                return;

            UIUtil.SetLabel(label_UserNo[index], value);
        }
    }

    #endregion Enum, Struct, Class

    #region SerializeField

    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private UILabel label_Desc;

    [SerializeField]
    private MacroCheckUserInfoUI uiUserInfo;

    [SerializeField]
    private MacroCheckPadUI uiPad;

    #endregion SerializeField

    #region Field

    public System.Action onClearMacro { get; set; }

    #endregion Field

    #region Property

    #endregion Property

    #region Proerty Override

    #endregion Property Override

    #region Value

    private int index = 0;

    private MacroCheckData userData = new MacroCheckData();

    #endregion Value

    #region Function

    public override void Init()
    {
        base.Init();

        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }

    private void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, (int)Sheet.MACROCHECK_TEXT.TITLE, 933124); // Security code input
    }

    /// <summary>
    /// Starts a round: resets the slot pointer, draws a new code and pad order, blanks the typed
    /// slots and shows the code with slot 0 marked.
    /// </summary>
    public void Apply()
    {
        index = 0;

        userData.Apply();

        SetUserInfo();
        SetPad(userData.listSelectNo, userData.listSelectName);
    }

    private void Reset()
    {
        index = 0;

        userData.Reset();

        for (int i = 0; i < userData.userSelNo.Length; ++i)
            uiUserInfo.SetUserSelNo(i, string.Empty);
    }

    private void SetDesc(int descCode)
    {
        UIUtil.SetLabel(label_Desc, descCode);
    }

    private void SetUserInfo()
    {
        for (int i = 0; i < userData.userSelNo.Length; ++i)
            uiUserInfo.SetUserSelNo(i, string.Empty);

        uiUserInfo.SetCheckNo(userData.listMacroNo);
        uiUserInfo.SetEnableSprite(0, true);
    }

    /// <summary>
    /// Pad slots 0–8 take the first nine shuffled digits and slot 10 the tenth; slot 9 is delete
    /// and slot 11 is OK. Digits start enabled, while OK and delete stay disabled until something
    /// is typed.
    /// </summary>
    private void SetPad(List<int> lstNo, List<string> lstName)
    {
        uiPad.SetToggleInfo(MacroCheckPadUI.ToggleUI.Type.Num, OnClickNumPad, lstNo, lstName);

        uiPad.SetToggleInfo(MacroCheckPadUI.ToggleUI.Type.Num, OnClickNumPad, 10, lstNo[9], lstName[9]);
        uiPad.SetToggleInfo(MacroCheckPadUI.ToggleUI.Type.NumDelete, OnClickNumPad, 9, 9, 933126); // DEL
        uiPad.SetToggleInfo(MacroCheckPadUI.ToggleUI.Type.NumOk, OnClickNumPad, 11, 11, 933127); // OK

        uiPad.SetEnableNum(true);
        uiPad.SetEnableOk(false);
        uiPad.SetEnableDelete(false);
    }

    /// <summary>
    /// value is the digit shown on the pressed key. It is stored in the current slot, the pointer
    /// moves on and the next slot is marked. Once slot 3 holds a digit, the digits lock and only OK
    /// or delete remain; after typing 4, 0, 7, 2 index is 4.
    /// </summary>
    private void SetUserNumber(int value)
    {
        if (userData.userSelNo.Length <= index)
            return;

        userData.SetUserSelNo(index, value.ToString());
        uiUserInfo.SetUserSelNo(index, userData.userSelNo[index]);

        uiPad.SetEnableOk(false);
        uiPad.SetEnableDelete(true);

        ++index;
        uiUserInfo.SetEnableSprite(index, true);

        if (!string.IsNullOrEmpty(userData.userSelNo[3]))
        {
            uiUserInfo.SetEnableSprite(3, false);
            uiPad.SetEnableOk(true);
            uiPad.SetEnableNum(false);
        }
    }

    /// <summary>
    /// Steps back one slot, clears and re-marks it, then re-enables the digits and disables OK;
    /// delete turns off again once slot 0 is empty.
    /// </summary>
    private void SetNumberDelete(int value)
    {
        if (index < 0)
            return;

        --index;
        userData.SetUserSelNo(index, null);

        uiUserInfo.SetEnableSprite(index, true);
        uiUserInfo.SetUserSelNo(index, null);
        uiPad.SetEnableNum(true);
        uiPad.SetEnableOk(false);

        if (string.IsNullOrEmpty(userData.userSelNo[0]))
            uiPad.SetEnableDelete(false);
    }

    private void OnClickNumPad(int value, MacroCheckPadUI.ToggleUI.Type type)
    {
        switch (type)
        {
            // Num
            case MacroCheckPadUI.ToggleUI.Type.Num:
                SetUserNumber(value);
                break;

            // Delete
            case MacroCheckPadUI.ToggleUI.Type.NumDelete:
                SetNumberDelete(value);
                break;

            // Ok
            case MacroCheckPadUI.ToggleUI.Type.NumOk:
                {
                    // A wrong code shows a message, then Reset and Apply draw a new code and
                    // reshuffle the pad, so the whole code must be entered again.
                    if (userData.IsEqualSelNo())
                    {
                        OnClearMacro();
                    }
                    else
                    {
                        MessageUI.Active(933129, -1, true, false, null);
                        Reset();
                        Apply();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Closes before invoking the callback, so the callback runs with the box already inactive.
    /// </summary>
    private void OnClearMacro()
    {
        OnClickClose();

        if (null != onClearMacro)
            onClearMacro();
    }

    // 닫기.
    public void OnClickClose()
    {
        Reset();
        Close();
    }

    /// <summary>
    /// If MainUI returns no instance, nothing is set up and the callback is not stored.
    /// </summary>
    public static MacroCheckBoxUI Open(System.Action onClear, int descCode)
    {
        MacroCheckBoxUI ui = MainUI.ActiveUI<MacroCheckBoxUI>(UI.AuctionMacroCheckBoxUI, new UIResc("PlayerRecruit/MacroCheckBoxUI"), true);

        if (null != ui)
        {
            ui.Apply();
            ui.SetDesc(descCode);
            ui.onClearMacro = onClear;
        }

        return ui;
    }

    /// <summary>
    /// Static so that both instance methods and Shuts can call it; plays the cancel sound and
    /// deactivates the UI through MainUI.
    /// </summary>
    public static void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<MacroCheckBoxUI>(UI.AuctionMacroCheckBoxUI);
    }

    #endregion Function
}
