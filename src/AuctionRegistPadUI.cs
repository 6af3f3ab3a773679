/*
 * Runs a numeric keypad for entering auction prices. Each RegistPadInfo wraps one toggle key with
 * a value and a Type, and clicking it calls onClickPad(value, type). AuctionRegistPadUI holds the
 * digit keys in padInfo plus separate zero, low and high keys. OnClick_1 to OnClick_9 map to
 * padInfo indices 0 to 8, so padInfo needs at least nine entries. The owner fills the keys with
 * both SetPadInfo overloads and then calls RefreshPad.
 */
using UnityEngine;

[System.Serializable]
public class RegistPadInfo
{
    public UIToggle toggle;
    public UILabel label_Value;
    public UILabel label_SelectValue;

    #region Event
    public dgAuctionRegistPadValue onClickPad { get; set; }
    #endregion

    #region Enum
    public enum Type
    {
        None = -1,
        Number = 0,
        Low = 1,
        High = 2,
    }
    #endregion

    int toggleNo { get; set; }
    /// <summary>
    /// Stays None until Apply or SetToggleType runs; a None key still calls onClickPad when
    /// clicked.
    /// </summary>
    Type type = Type.None;

    /// <summary>
    /// Both labels show the same name.
    /// </summary>
    public void Apply(int value, string name, Type type)
    {
        toggleNo = value;
        this.type = type;

        UIUtil.SetLabel(label_Value, name);
        UIUtil.SetLabel(label_SelectValue, name);
    }

    public void SetToggleNo(int value)
    {
        toggleNo = value;
    }

    public void SetToggleType(Type type)
    {
        this.type = type;
    }

    public void SetToggleName(string name)
    {
        toggle.name = name;
    }

    public void OnClickToggle()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickPad != null)
        {
            onClickPad(toggleNo, type);
        }
    }
}

public class AuctionRegistPadUI : UIBase 
{
    public RegistPadInfo[] padInfo;

    public RegistPadInfo padZero;
    public RegistPadInfo padLow;
    public RegistPadInfo padHigh;

    public void SetPadInfo(int index, int value, RegistPadInfo.Type type, dgAuctionRegistPadValue onClick)
    {
        // Digit key label is the value as text.
        padInfo[index].Apply(value, value.ToString(), type);
        padInfo[index].onClickPad = onClick;
    }

    public void SetPadInfo(dgAuctionRegistPadValue onClick)
    {
        // Low and High keys carry a string ID as their value; the popup's OnClickPad reads the
        // value only for Number keys.
        padLow.Apply(933067, Manage.Utility.GetString(933067), RegistPadInfo.Type.Low);         // 최저가
        padLow.onClickPad = onClick;

        // Zero is a Number key with value 0, so it reaches the same digit-append path as 1 to 9.
        padZero.Apply(0, "0", RegistPadInfo.Type.Number);                                       // 0
        padZero.onClickPad = onClick;

        padHigh.Apply(933068, Manage.Utility.GetString(933068), RegistPadInfo.Type.High);   // 최고가
        padHigh.onClickPad = onClick;
    }

    /// <summary>
    /// Sets every key, the digit keys and the three special ones, to unselected.
    /// </summary>
    public void RefreshPad()
    {
        for (int a = 0; a < padInfo.Length; a++)
        {
            padInfo[a].toggle.Set(false, true);
        }

        padZero.toggle.Set(false, true);
        padLow.toggle.Set(false, true);
        padHigh.toggle.Set(false, true);
    }

    private void OnClickPadNo(int index)
    {
        padInfo[index].OnClickToggle();
    }

    public void OnClick_1()
    {
        OnClickPadNo(0);
    }

    public void OnClick_2()
    {
        OnClickPadNo(1);
    }

    public void OnClick_3()
    {
        OnClickPadNo(2);
    }

    public void OnClick_4()
    {
        OnClickPadNo(3);
    }

    public void OnClick_5()
    {
        OnClickPadNo(4);
    }

    public void OnClick_6()
    {
        OnClickPadNo(5);
    }

    public void OnClick_7()
    {
        OnClickPadNo(6);
    }

    public void OnClick_8()
    {
        OnClickPadNo(7);
    }

    public void OnClick_9()
    {
        OnClickPadNo(8);
    }

    public void OnClick_0()
    {
        padZero.OnClickToggle();
    }

    public void OnClick_Low()
    {
        padLow.OnClickToggle();
    }

    public void OnClick_High()
    {
        padHigh.OnClickToggle();
    }
}
