/*
 * On-screen keypad of twelve toggles driven by MacroCheckBoxUI. The SetToggleInfo overloads give
 * each toggle a role, a callback, a number and a label. The OnClick_N entry points pass fixed slot
 * indices to OnClicToggle, which clears every toggle's selection, marks the pressed one and sends
 * its number and role to the callback. The SetEnable methods turn the digit slots, slot 9 and slot
 * 11 on or grey them out.
 */
using System.Collections.Generic;

public class MacroCheckPadUI : UIBase
{
    #region Enum, Struct, Class

    [System.Serializable]
    public class ToggleUI
    {
        #region Enum

        public enum Type
        {
            None = 99,
            Num = 100,
            NumDelete = 101,
            NumOk = 102
        }

        #endregion Enum

        public UIButton button;
        public Type type = Type.Num;
        public UILabel label_Number;
        public UISprite sprite_Select;
        public UISprite sprite_Bg;

        public System.Action<int, Type> onClickPad { get; set; }
        /// <summary>
        /// Set through SetNo to the number the key reports, not to its slot in uiToggle; for digit
        /// keys this is the digit shown.
        /// </summary>
        private int index { get; set; }

        public void SetNo(int index)
        {
            this.index = index;
        }

        public void SetName(string name)
        {
            UIUtil.SetLabel(label_Number, name);
        }

        public void SetLabelColor(UIColor color)
        {
            UIUtil.SetColor(label_Number, color);
        }

        public void SetBgColor(UIColor color)
        {
            UIUtil.SetColor(sprite_Bg, color);
        }

        public void ChangeState(bool isSelect, UIColor color)
        {
            UIUtil.SetColor(label_Number, color);
            UIUtil.SetActive(sprite_Select, isSelect);
        }

        /// <summary>
        /// Marks the key as selected with Color_21 before notifying, so the highlight is set even
        /// when no callback is assigned.
        /// </summary>
        public void OnClickButton()
        {
            AppSound.PlayUISound(UIEffectSound.Ok);
            ChangeState(true, CustomColor.Color_21);

            if (null != onClickPad)
                onClickPad(index, type);
        }
    }

    #endregion Enum, Struct, Class

    #region Value

    public ToggleUI[] uiToggle;

    #endregion Value

    #region Function

    /// <summary>
    /// Fills only slots 0–8 from the first nine entries; the caller places the tenth digit
    /// separately.
    /// </summary>
    public void SetToggleInfo(ToggleUI.Type type, System.Action<int, ToggleUI.Type> onClick, List<int> lstNo, List<string> lstName)
    {
        for (int i = 0; i < 9; ++i)
            SetToggleInfo(type, onClick, i, lstNo[i], lstName[i]);
    }

    /// <summary>
    /// Looks up the label text from a string table code, then passes it to the string overload.
    /// </summary>
    public void SetToggleInfo(ToggleUI.Type type, System.Action<int, ToggleUI.Type> onClick, int index, int number, int stringID)
    {
        SetToggleInfo(type, onClick, index, number, Manage.Utility.GetString(stringID));
    }

    /// <summary>
    /// Each call also resets the label color to Color_10.
    /// </summary>
    public void SetToggleInfo(ToggleUI.Type type, System.Action<int, ToggleUI.Type> onClick, int index, int number, string name)
    {
        uiToggle[index].type = type;
        uiToggle[index].onClickPad = onClick;
        uiToggle[index].SetNo(number);
        uiToggle[index].SetName(name);
        uiToggle[index].SetLabelColor(CustomColor.Color_10);
    }

    public void SetEnableDelete(bool isEnable)
    {
        if (uiToggle.Length < 9)
            return;

        SetColorByEnable(9, isEnable);
        UIUtil.SetButton(uiToggle[9].button, isEnable);
    }

    /// <summary>
    /// Covers digit slots 0–8 and 10. Disabling also clears their selection and greys them out,
    /// while enabling only turns the buttons back on.
    /// </summary>
    public void SetEnableNum(bool isEnable)
    {
        for (int i = 0; i < 9; ++i)
        {
            if (!isEnable)
            {
                uiToggle[i].ChangeState(false, CustomColor.Color_10);
                SetColorByEnable(i, false);
            }
            UIUtil.SetButton(uiToggle[i].button, isEnable);
        }

        if (!isEnable)
        {
            uiToggle[10].ChangeState(false, CustomColor.Color_10);
            SetColorByEnable(10, false);
        }
        UIUtil.SetButton(uiToggle[10].button, isEnable);
    }

    public void SetEnableOk(bool isEnable)
    {
        if (uiToggle.Length < 11)
            return;

        SetColorByEnable(11, isEnable);
        UIUtil.SetButton(uiToggle[11].button, isEnable);
    }

    /// <summary>
    /// Enabled keys use background Color_05 and label Color_10; disabled keys use Color_04 and
    /// Color_05.
    /// </summary>
    private void SetColorByEnable(int index, bool isEnable)
    {
        uiToggle[index].SetBgColor(isEnable ? CustomColor.Color_05 : CustomColor.Color_04);
        uiToggle[index].SetLabelColor(isEnable ? CustomColor.Color_10 : CustomColor.Color_05);
    }

    /// <summary>
    /// Clears every toggle's selection first so that only the pressed key stays highlighted.
    /// </summary>
    private void OnClicToggle(int index)
    {
        for(int i = 0; i < uiToggle.Length; ++i)
        {
            uiToggle[i].ChangeState(false, CustomColor.Color_10);
        }

        uiToggle[index].OnClickButton();
    }

    /// <summary>
    /// One public entry point per slot, each passing a fixed index.
    /// </summary>
    public void OnClick_0()
    {
        OnClicToggle(0);
    }

    public void OnClick_1()
    {
        OnClicToggle(1);
    }

    public void OnClick_2()
    {
        OnClicToggle(2);
    }

    public void OnClick_3()
    {
        OnClicToggle(3);
    }

    public void OnClick_4()
    {
        OnClicToggle(4);
    }

    public void OnClick_5()
    {
        OnClicToggle(5);
    }

    public void OnClick_6()
    {
        OnClicToggle(6);
    }

    public void OnClick_7()
    {
        OnClicToggle(7);
    }

    public void OnClick_8()
    {
        OnClicToggle(8);
    }

    public void OnClick_9()
    {
        OnClicToggle(9);
    }

    public void OnClick_10()
    {
        OnClicToggle(10);
    }

    public void OnClick_11()
    {
        OnClicToggle(11);
    }

    #endregion Function
}
